/*
 * Reads one annotation attribute by kind and, when a value is given, writes it first, always
 * answering with a string. A single switch on XDW_ATN picks the one property for that kind, and no
 * case reads or writes any other property. Kinds that have a numeric form and get an INT request
 * parse the string with int.Parse, cast it to that kind's enum or keep it as an int, set Value,
 * and format the read-back as decimal digits. Every other request writes the Ja text, retries in
 * En only when a DocuWorksException carries ErrorNo -1, and then returns what Ja reports.
 */
using static BelvoRo.DocuWorksAPI;
using System.Drawing;


namespace BelvoRo
{
    public partial class DocuWorksAnnotationAttribute : DocuWorksBase
    {
        /// <summary>
        /// Reads one annotation attribute, and writes it first when value is not null. Passing
        /// XDW_ATYPE.INT uses the numeric Value form. Every other type uses the Ja/En text form.
        /// The result is always the attribute read back after any write, as text.
        /// </summary>
        private string _Attribute(XDW_ATN attributeName, XDW_ATYPE attributeType = XDW_ATYPE.STRING, string value = null)
        {
            // This is true only for XDW_ATYPE.INT. It then selects the numeric Value path for both
            // the write and the read. Every other type, STRING included, goes through the Ja/En
            // text properties.
            var isInt = (attributeType == XDW_ATYPE.INT);
            // Only null means read-only. An empty string still counts as a write, and on the
            // numeric path int.Parse("") throws FormatException before anything is set.
            var isSet = (value != null);


            // Every case ends in a return, so no case falls through to the next. C# also rejects
            // the same XDW_ATN label appearing twice, so each kind has exactly one branch.
            switch (attributeName)
            {
                /* 文字列 */
                case XDW_ATN.Text:
                    // Text has no numeric form here. attributeType is not consulted, so an INT
                    // request still writes and reads the Ja/En text, and int.Parse is never
                    // reached.
                    if (isSet)
                    {
                        // Ja is always tried first. A rejected Ja write is retried in En, never
                        // the reverse, and there is no third attempt.
                        try { this.Text.Ja = value; } 
                        catch (DocuWorksException ex)
                        {
                            // Only ErrorNo -1 leads to the English write. Any other code is
                            // rethrown with throw;, which keeps the original stack trace. If the
                            // En write throws as well, that exception leaves the method.
                            if (ex.ErrorNo == -1) this.Text.En = value;
                            else throw;
                        }
                    }
                    // The read always comes from Ja, even when the write above landed in En. So
                    // the returned text is whatever Ja reports afterwards, not an echo of value.
                    return this.Text.Ja;

                /* 文字列 */
                case XDW_ATN.FontName:
                    // FontName is text only. An INT request is treated the same as STRING.
                    if(isSet)
                    {
                        // When this Ja write succeeds, the catch is skipped entirely. En is
                        // neither written nor read, and it keeps whatever it held before the call.
                        try { this.FontName.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            // Only DocuWorksException is caught. Any other exception type thrown
                            // by the Ja setter leaves the method at once, and En is never tried.
                            if (ex.ErrorNo == -1) this.FontName.En = value;
                            else throw;
                        }
                    }
                    // The getter runs after any write. If it throws, a write that already
                    // succeeded is not undone, and the caller gets the exception instead of text.
                    return this.FontName.Ja;

                // FontStyle's numeric form is cast to XDW_FS. Its text form goes through Ja, then
                // En on ErrorNo -1.
                case XDW_ATN.FontStyle:
                    // Unlike the text-only kinds above, this case does consult attributeType. On
                    // the INT path the Ja and En properties are never touched, and on the else
                    // path Value is never touched.
                    if (isInt)
                    {
                        // int.Parse runs before the setter. Non-numeric text, an empty string, or
                        // a number outside Int32 such as "2147483648" throws FormatException or
                        // OverflowException, and the attribute is left untouched. The enum cast
                        // accepts any Int32, whether or not it names an XDW_FS member.
                        if (isSet) { this.FontStyle.Value = (XDW_FS)int.Parse(value); }
                        // The read follows the write, so the result is the value after the change,
                        // formatted as a plain integer. An XDW_FS value of 3 comes back as "3".
                        return ((int)this.FontStyle.Value).ToString();
                    }
                    else
                    {
                        // On the text path the value is passed through unparsed. Both "3" and a
                        // style name go to Ja exactly as given.
                        if (isSet)
                        {
                            // A string that would be valid on the INT path, such as "3", is not
                            // parsed here. So the text form never raises FormatException or
                            // OverflowException from this method.
                            try { this.FontStyle.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                // The comparison is exact. A DocuWorksException carrying 0, -2 or
                                // any other code is rethrown, and En is not tried.
                                if (ex.ErrorNo == -1) this.FontStyle.En = value;
                                else throw;
                            }
                        }
                        // The Ja text is returned even when no write was requested, so a plain
                        // read of the text form costs one property read.
                        return this.FontStyle.Ja;
                    }

                // The numeric form is cast to XDW_TOGGLE. For example, "1" is written as
                // (XDW_TOGGLE)1 before the read-back.
                case XDW_ATN.FontStyleItalic:
                    // A read-only INT call never reaches int.Parse, because isSet is false when
                    // value is null. A null value therefore cannot raise ArgumentNullException on
                    // this path.
                    if (isInt)
                    {
                        // int.Parse accepts a leading sign, so "+1" becomes (XDW_TOGGLE)1. There
                        // is no try around this setter, so a DocuWorksException from it gets no
                        // retry in the text form and leaves the method directly.
                        if (isSet) { this.FontStyleItalic.Value = (XDW_TOGGLE)int.Parse(value); }
                        // Formatting an int drops leading zeros and plus signs. The string
                        // returned can therefore differ from the string written, as "1" differs
                        // from "01" or "+1".
                        return ((int)this.FontStyleItalic.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The raw string goes to Ja with no mapping from words to XDW_TOGGLE
                            // numbers first.
                            try { this.FontStyleItalic.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                // If this En write also throws, its exception replaces the one
                                // caught from Ja. The Ja exception is not attached to it and is
                                // lost.
                                if (ex.ErrorNo == -1) this.FontStyleItalic.En = value;
                                else throw;
                            }
                        }
                        return this.FontStyleItalic.Ja;
                    }

                // Bold uses the same XDW_TOGGLE cast as italic, so "0" becomes (XDW_TOGGLE)0.
                case XDW_ATN.FontStyleBold:
                    if (isInt)
                    {
                        // int.Parse allows only a sign and surrounding white space, so group
                        // separators and other notations fail. "1,000", "0x1" and "1e0" all throw
                        // FormatException before the setter is reached.
                        if (isSet) { this.FontStyleBold.Value = (XDW_TOGGLE)int.Parse(value); }
                        // This line runs only if the setter returned normally. If Value threw, no
                        // text is returned at all.
                        return ((int)this.FontStyleBold.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            try { this.FontStyleBold.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                // A -1 from the Ja write is taken as the signal to retry in En.
                                // The caught exception is then discarded, so if En succeeds
                                // nothing tells the caller that Ja refused the value.
                                if (ex.ErrorNo == -1) this.FontStyleBold.En = value;
                                else throw;
                            }
                        }
                        // Because the read comes from Ja, a value that only En accepted may not be
                        // what this call returns.
                        return this.FontStyleBold.Ja;
                    }

                // Underline's numeric form is cast to XDW_TOGGLE, with no check that the number
                // names a member.
                case XDW_ATN.FontStyleUnderline:
                    if (isInt)
                    {
                        // "-1" parses and is cast to (XDW_TOGGLE)(-1). The sign is not rejected on
                        // this line.
                        if (isSet) { this.FontStyleUnderline.Value = (XDW_TOGGLE)int.Parse(value); }
                        // A write costs one set followed by one get of Value. A read costs only
                        // the get.
                        return ((int)this.FontStyleUnderline.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // Value is not consulted on the text path, so a numeric string such as
                            // "1" is sent to Ja exactly as typed.
                            try { this.FontStyleUnderline.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.FontStyleUnderline.En = value;
                                else throw;
                            }
                        }
                        return this.FontStyleUnderline.Ja;
                    }

                // Strike-out's numeric form is cast to XDW_TOGGLE. A non-numeric value throws
                // before the setter runs.
                case XDW_ATN.FontStyleStrikeOut:
                    // isInt was computed once at the top of the method. Every case that offers
                    // both forms branches on it in the same way.
                    if (isInt)
                    {
                        if (isSet) { this.FontStyleStrikeOut.Value = (XDW_TOGGLE)int.Parse(value); }
                        // With value null this is a pure read: no parse and no setter, just the
                        // getter cast to int and formatted.
                        return ((int)this.FontStyleStrikeOut.Value).ToString();
                    }
                    else
                    {
                        if (isSet) 
                        {
                            try { this.FontStyleStrikeOut.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                // The decision depends only on the ErrorNo carried by the caught
                                // exception, not on its message text.
                                if (ex.ErrorNo == -1) this.FontStyleStrikeOut.En = value;
                                else throw;
                            }
                        }
                        return this.FontStyleStrikeOut.Ja;
                    }
                
                // FontSize is a plain int with no enum cast. "12" is passed to Value as 12 and
                // read back through ToString.
                case XDW_ATN.FontSize:
                    if (isInt)
                    {
                        // No enum cast is involved, so any Int32 reaches the setter. "0" and "-12"
                        // are passed as 0 and -12 with no range check here.
                        if (isSet) { this.FontSize.Value = int.Parse(value); }
                        // No int cast comes before ToString, unlike the enum-backed cases, because
                        // Value is assigned the parsed number directly.
                        return this.FontSize.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A size such as "10.5" gets past this line because nothing parses it
                            // here; only the Ja setter can refuse it. The same "10.5" on the INT
                            // path would throw FormatException.
                            try { this.FontSize.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.FontSize.En = value;
                                else throw;
                            }
                        }

                        return this.FontSize.Ja;
                    }

                // ForeColor's numeric form is cast to XDW_COLOR. BorderColor and FillColor below
                // use the same enum.
                case XDW_ATN.ForeColor:
                    if (isInt)
                    {
                        // The string is read as a decimal Int32. A hexadecimal string such as "FF"
                        // throws FormatException; only decimal digits with an optional sign are
                        // accepted.
                        if (isSet) { this.ForeColor.Value = (XDW_COLOR)int.Parse(value); }
                        // Casting to int drops the XDW_COLOR type, so the caller gets a number.
                        // Calling ToString on the enum itself would give a member name instead.
                        return ((int)this.ForeColor.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            try { this.ForeColor.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                // On a -1, the same value string is sent to En unchanged. No
                                // translation between the two text forms happens here.
                                if (ex.ErrorNo == -1) this.ForeColor.En = value;
                                else throw;
                            }
                        }
                        return this.ForeColor.Ja;
                    }

                // The numeric form is cast to XDW_FPAF. Its text form is handed to Ja unchanged.
                case XDW_ATN.FontPitchAndFamily:
                    if (isInt)
                    {
                        // Writing this combined setting touches only FontPitchAndFamily. The
                        // FontPitch and FontFamily properties have their own cases and are not
                        // called here.
                        if (isSet) { this.FontPitchAndFamily.Value = (XDW_FPAF)int.Parse(value); }
                        return ((int)this.FontPitchAndFamily.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // As in every two-form case, the text path gives no hint that a number
                            // was expected. "0" and arbitrary words both go to Ja.
                            try { this.FontPitchAndFamily.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.FontPitchAndFamily.En = value;
                                else throw;
                            }
                        }
                        // The result is Ja text even when the caller passed a number string,
                        // because this is the non-INT branch.
                        return this.FontPitchAndFamily.Ja;
                    }

                // The numeric form is cast to XDW_FONT_PITCH.
                case XDW_ATN.FontPitch:
                    if (isInt)
                    {
                        // A value of "" throws FormatException here. The same "" on the text path
                        // below reaches the Ja setter instead.
                        if (isSet) { this.FontPitch.Value = (XDW_FONT_PITCH)int.Parse(value); }
                        return ((int)this.FontPitch.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A DocuWorksException from this setter is only ever answered with one
                            // En write, and only when ErrorNo is -1.
                            try { this.FontPitch.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.FontPitch.En = value;
                                else throw;
                            }
                        }
                        // A text read consults Ja alone. No En read is made, so text held only in
                        // En is not reported by this call.
                        return this.FontPitch.Ja;
                    }

                // The numeric form is cast to XDW_FONT_FAMILY.
                case XDW_ATN.FontFamily:
                    if (isInt)
                    {
                        // The cast target is XDW_FONT_FAMILY, not the XDW_FPAF used two cases up,
                        // so the same number lands in a different enum type.
                        if (isSet) { this.FontFamily.Value = (XDW_FONT_FAMILY)int.Parse(value); }
                        // The read-back is decimal digits, so "2" written comes back in the same
                        // digit form, not as a family name.
                        return ((int)this.FontFamily.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            try { this.FontFamily.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                // En is written only after Ja has failed with -1. A caller that
                                // wants the En text set in every case gets that only on this
                                // fallback.
                                if (ex.ErrorNo == -1) this.FontFamily.En = value;
                                else throw;
                            }
                        }
                        return this.FontFamily.Ja;
                    }

                // The numeric form is cast to XDW_FCS.
                case XDW_ATN.FontCharSet:
                    if (isInt)
                    {
                        // White space alone, such as "  ", still throws FormatException, because
                        // int.Parse needs at least one digit.
                        if (isSet) { this.FontCharSet.Value = (XDW_FCS)int.Parse(value); }
                        // The cast to int runs before ToString. The returned digits are whatever
                        // number the getter reports.
                        return ((int)this.FontCharSet.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            try { this.FontCharSet.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.FontCharSet.En = value;
                                else throw;
                            }
                        }
                        // This return follows the write. The caller therefore sees Ja's view after
                        // any change, or the current Ja value on a plain read.
                        return this.FontCharSet.Ja;
                    }

                // BackColor uses XDW_BACK_COLOR, not the XDW_COLOR used for ForeColor. Numbers
                // that work for one therefore go through a different enum here.
                case XDW_ATN.BackColor:
                    if (isInt)
                    {
                        // Whether the number is a meaningful back colour is left to the setter.
                        // This line only parses and casts.
                        if (isSet) { this.BackColor.Value = (XDW_BACK_COLOR)int.Parse(value); }
                        // The result is formatted as an int, so a back colour and a fore colour
                        // with the same number return the same digits even though their enum types
                        // differ.
                        return ((int)this.BackColor.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            try { this.BackColor.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                // If this En write throws, the exception leaves the method and
                                // nothing is returned, even though the original Ja failure was
                                // only -1.
                                if (ex.ErrorNo == -1) this.BackColor.En = value;
                                else throw;
                            }
                        }
                        return this.BackColor.Ja;
                    }

                // The numeric form is cast to XDW_WW.
                case XDW_ATN.WordWrap:
                    if (isInt)
                    {
                        // "1 " with a trailing space parses to 1. A trailing tab or line break is
                        // accepted the same way.
                        if (isSet) { this.WordWrap.Value = (XDW_WW)int.Parse(value); }
                        // The read comes after the write in the same branch, so the result
                        // reflects Value after the setter ran.
                        return ((int)this.WordWrap.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // No trimming is done on the text path, so "1 " reaches Ja with its
                            // trailing space.
                            try { this.WordWrap.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.WordWrap.En = value;
                                else throw;
                            }
                        }
                        return this.WordWrap.Ja;
                    }

                // The numeric form is cast to XDW_TD.
                case XDW_ATN.TextDirection:
                    if (isInt)
                    {
                        // The parse result is cast straight to XDW_TD. An INT request with a word
                        // instead of digits throws FormatException here rather than falling back
                        // to the text form.
                        if (isSet) { this.TextDirection.Value = (XDW_TD)int.Parse(value); }
                        // The digits come from the getter, not from the string passed in, so "+1"
                        // is never echoed with its plus sign.
                        return ((int)this.TextDirection.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // When the Ja setter succeeds, this is the only property call on the
                            // write path before the final read.
                            try { this.TextDirection.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.TextDirection.En = value;
                                else throw;
                            }
                        }
                        return this.TextDirection.Ja;
                    }

                // TextOrientation is a plain int, so a negative value such as "-90" parses to -90
                // and is passed on without a cast.
                case XDW_ATN.TextOrientation:
                    if (isInt)
                    {
                        // "450" is passed as 450. This line applies no range limit and no
                        // wrap-around.
                        if (isSet) { this.TextOrientation.Value = int.Parse(value); }
                        return this.TextOrientation.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A negative string such as "-90" goes to Ja as text on this path and
                            // is not parsed.
                            try { this.TextOrientation.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.TextOrientation.En = value;
                                else throw;
                            }
                        }

                        // If the write went to En after a -1, the Ja read that follows may still
                        // report the earlier Ja text.
                        return this.TextOrientation.Ja;
                    }

                // LineSpace is a plain int, parsed with int.Parse and passed to Value as is.
                case XDW_ATN.LineSpace:
                    if (isInt)
                    {
                        // Zero and negative spacings parse and are passed on. Nothing here insists
                        // on a positive value.
                        if (isSet) { this.LineSpace.Value = int.Parse(value); }
                        // This formats Value without a cast, the same way as the other plain-int
                        // cases.
                        return this.LineSpace.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            try { this.LineSpace.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.LineSpace.En = value;
                                else throw;
                            }
                        }

                        // The text path returns Ja whether or not the write went to En.
                        return this.LineSpace.Ja;
                    }

                // TextSpacing is a plain int. " 5 " parses to 5 because int.Parse allows
                // surrounding white space.
                case XDW_ATN.TextSpacing:
                    if (isInt)
                    {
                        // Only the parsed number leaves this line. The surrounding white space
                        // that int.Parse tolerated is not stored anywhere.
                        if (isSet) { this.TextSpacing.Value = int.Parse(value); }
                        return this.TextSpacing.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // " 5 " on this path is sent to Ja with its spaces, because the text
                            // form is never trimmed.
                            try { this.TextSpacing.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.TextSpacing.En = value;
                                else throw;
                            }
                        }

                        return this.TextSpacing.Ja;
                    }

                // The four margins that follow are plain ints. "12.5" throws FormatException
                // because int.Parse takes no decimal point.
                case XDW_ATN.TextTopMargin:
                    if (isInt)
                    {
                        // A value with a unit suffix such as "5px" fails the parse, so nothing is
                        // written.
                        if (isSet) { this.TextTopMargin.Value = int.Parse(value); }
                        return this.TextTopMargin.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // On the text path "12.5" is not rejected here; the Ja setter receives
                            // it exactly as written.
                            try { this.TextTopMargin.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.TextTopMargin.En = value;
                                else throw;
                            }
                        }

                        return this.TextTopMargin.Ja;
                    }

                // This is a plain int, same parsing rules as the top margin.
                case XDW_ATN.TextLeftMargin:
                    if (isInt)
                    {
                        // "-0" parses to 0, so the setter receives the same value as for "0".
                        if (isSet) { this.TextLeftMargin.Value = int.Parse(value); }
                        // The result is the getter's number as decimal digits. "-0" written is
                        // therefore formatted as "0".
                        return this.TextLeftMargin.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text write is independent of the top margin. Nothing here
                            // compares margins with each other.
                            try { this.TextLeftMargin.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.TextLeftMargin.En = value;
                                else throw;
                            }
                        }

                        return this.TextLeftMargin.Ja;
                    }

                // This is a plain int, same parsing rules as the top margin.
                case XDW_ATN.TextBottomMargin:
                    if (isInt)
                    {
                        // A leading plus sign is allowed, so "+8" sets 8.
                        if (isSet) { this.TextBottomMargin.Value = int.Parse(value); }
                        return this.TextBottomMargin.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The same value string is used for both Ja and the possible En retry;
                            // it is never altered between the two.
                            try { this.TextBottomMargin.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.TextBottomMargin.En = value;
                                else throw;
                            }
                        }

                        return this.TextBottomMargin.Ja;
                    }

                // This is a plain int, same parsing rules as the top margin.
                case XDW_ATN.TextRightMargin:
                    if (isInt)
                    {
                        // The parse result goes straight to Value, and nothing here compares it
                        // with TextLeftMargin.
                        if (isSet) { this.TextRightMargin.Value = int.Parse(value); }
                        return this.TextRightMargin.Value.ToString();
                    }
                    else
                    {

                        if (isSet)
                        {
                            // An empty string is a write here, because only null means read-only,
                            // so "" is offered to Ja.
                            try { this.TextRightMargin.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.TextRightMargin.En = value;
                                else throw;
                            }
                        }

                        // The margin is reported as Ja text, not as a number, because this is the
                        // non-INT branch.
                        return this.TextRightMargin.Ja;
                    }

                // The numeric form is cast to XDW_TOGGLE.
                case XDW_ATN.TextAutoResizeHeight:
                    if (isInt)
                    {
                        // Any Int32 parses, so "2" reaches the setter as (XDW_TOGGLE)2 just as "1"
                        // does.
                        if (isSet) { this.TextAutoResizeHeight.Value = (XDW_TOGGLE)int.Parse(value); }
                        // The returned digits are whatever the getter reports after the set, not a
                        // copy of the string passed in.
                        return ((int)this.TextAutoResizeHeight.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // Words and digits alike go to Ja on this path; which text the setter
                            // accepts is decided by the setter.
                            try { this.TextAutoResizeHeight.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.TextAutoResizeHeight.En = value;
                                else throw;
                            }
                        }
                        // A caller that needs a number for this toggle must pass XDW_ATYPE.INT.
                        // This branch always answers with the Ja text.
                        return this.TextAutoResizeHeight.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.Caption:
                    // Caption is text only. attributeType is ignored, so INT does not parse value.
                    if (isSet)
                    {
                        // An INT request for Caption still writes value as text, so "5" is sent to
                        // Ja as the string "5".
                        try { this.Caption.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            // The En retry uses the identical value, so a caption refused in Ja is
                            // offered unchanged to En.
                            if (ex.ErrorNo == -1) this.Caption.En = value;
                            else throw;
                        }
                    }
                    // The text comes back from Ja whatever attributeType said, so even an INT
                    // request gets text here rather than digits from Value.
                    return this.Caption.Ja;

                // The numeric form is cast to XDW_TOGGLE.
                case XDW_ATN.ShowIcon:
                    if (isInt)
                    {
                        // "1" becomes (XDW_TOGGLE)1 before the setter runs. A parse failure leaves
                        // the icon setting untouched.
                        if (isSet) { this.ShowIcon.Value = (XDW_TOGGLE)int.Parse(value); }
                        // With value null only this line runs on the INT path: one get of Value,
                        // cast to int and formatted.
                        return ((int)this.ShowIcon.Value).ToString();
                    }
                    else
                    {
                        if (isSet) 
                        {
                            // The text form is passed through without parsing; "1" and a word are
                            // treated alike.
                            try { this.ShowIcon.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.ShowIcon.En = value;
                                else throw;
                            }
                        }
                        return this.ShowIcon.Ja;
                    }

                // The numeric form is cast to XDW_TOGGLE.
                case XDW_ATN.Invisible:
                    if (isInt)
                    {
                        // As with the other toggles, the parsed number is not limited to 0 and 1
                        // before the cast.
                        if (isSet) { this.Invisible.Value = (XDW_TOGGLE)int.Parse(value); }
                        // The int cast before ToString makes the result digits such as "0", never
                        // a member name.
                        return ((int)this.Invisible.Value).ToString();
                    }
                    else
                    {
                        if (isSet) 
                        {
                            // A refusal with ErrorNo -1 sends the same value to En. Any other code
                            // leaves Invisible as it was and rethrows.
                            try { this.Invisible.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.Invisible.En = value;
                                else throw;
                            }
                        }
                        return this.Invisible.Ja;
                    }

                // The numeric form is cast to XDW_TOGGLE.
                case XDW_ATN.AutoResize:
                    if (isInt)
                    {
                        // A parse failure throws before the setter runs, so AutoResize keeps its
                        // previous value.
                        if (isSet) { this.AutoResize.Value = (XDW_TOGGLE)int.Parse(value); }
                        return ((int)this.AutoResize.Value).ToString();
                    }
                    else
                    {
                        if (isSet) 
                        {
                            // Ja is always attempted before En, so a value both accept ends up in
                            // Ja only.
                            try { this.AutoResize.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.AutoResize.En = value;
                                else throw;
                            }
                        }
                        // The returned text is read after the write from Ja, independent of which
                        // form accepted the value.
                        return this.AutoResize.Ja;
                    }

                // Tooltip here is the XDW_TOGGLE switch. Its text lives in Tooltip_String, which
                // is a separate case.
                case XDW_ATN.Tooltip:
                    if (isInt)
                    {
                        // Setting this number touches only the Tooltip property. Tooltip_String is
                        // not read or written here.
                        if (isSet) { this.Tooltip.Value = (XDW_TOGGLE)int.Parse(value); }
                        // The result reports the toggle as digits. The tooltip's text is returned
                        // only by the Tooltip_String case.
                        return ((int)this.Tooltip.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A text request for Tooltip writes the toggle's text form, not the
                            // tooltip's display string.
                            try { this.Tooltip.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.Tooltip.En = value;
                                else throw;
                            }
                        }
                        return this.Tooltip.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.Tooltip_String:
                    // This is text only. Writing it does not touch the Tooltip toggle, which has
                    // its own case.
                    if (isSet)
                    {
                        // An INT request still arrives here and writes text, because this case
                        // never looks at attributeType.
                        try { this.Tooltip_String.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.Tooltip_String.En = value;
                            else throw;
                        }
                    }
                    // The string is returned as Ja reports it, which may differ from value if the
                    // write went to En.
                    return this.Tooltip_String.Ja;

                // The numeric form is cast to XDW_LT_LINK_TO.
                case XDW_ATN.LinkType:
                    if (isInt)
                    {
                        // The number is cast to XDW_LT_LINK_TO. Link-specific cases such as Url
                        // and XdwPath are not touched by this write.
                        if (isSet) { this.LinkType.Value = (XDW_LT_LINK_TO)int.Parse(value); }
                        // Reading the link kind as a number costs one get of Value and no Ja or En
                        // call.
                        return ((int)this.LinkType.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is written as given, with no check that it matches the
                            // numeric enum.
                            try { this.LinkType.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.LinkType.En = value;
                                else throw;
                            }
                        }
                        return this.LinkType.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.Url:
                    // Url is text only. An INT request still writes and returns the Ja text.
                    if (isSet)
                    {
                        // The string is stored as given: no escaping, validation or trimming
                        // happens before the Ja write.
                        try { this.Url.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            // If Ja refuses with -1, the same unaltered string goes to En.
                            if (ex.ErrorNo == -1) this.Url.En = value;
                            else throw;
                        }
                    }
                    // A read-only call returns the current Ja text without any other property
                    // call.
                    return this.Url.Ja;

                /* 文字列 */
                case XDW_ATN.XdwPath:
                    // XdwPath is text only. Whether it is relative is held in XdwPath_Relative, a
                    // separate case.
                    if (isSet)
                    {
                        // The path string is not normalised or checked here; the Ja setter
                        // receives it verbatim.
                        try { this.XdwPath.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.XdwPath.En = value;
                            else throw;
                        }
                    }
                    // The path is returned as Ja text, even after an En fallback write.
                    return this.XdwPath.Ja;

                // The numeric form is cast to XDW_PR. OtherFilePath_Relative uses the same enum.
                case XDW_ATN.XdwPath_Relative:
                    if (isInt)
                    {
                        // "0" and "1" parse and are cast to XDW_PR. XdwPath itself is not read or
                        // written here.
                        if (isSet) { this.XdwPath_Relative.Value = (XDW_PR)int.Parse(value); }
                        // The returned digits are the getter's number, formatted without a member
                        // name.
                        return ((int)this.XdwPath_Relative.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form of the relative flag goes to Ja without parsing.
                            try { this.XdwPath_Relative.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.XdwPath_Relative.En = value;
                                else throw;
                            }
                        }
                        return this.XdwPath_Relative.Ja;
                    }

                // The numeric form is cast to XDW_XL.
                case XDW_ATN.XdwLink:
                    if (isInt)
                    {
                        // Non-numeric input throws FormatException here, so an INT request with a
                        // word never falls back to the text form.
                        if (isSet) { this.XdwLink.Value = (XDW_XL)int.Parse(value); }
                        // With value null this is a read-only call: one Value get, cast to int and
                        // formatted.
                        return ((int)this.XdwLink.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A DocuWorksException from Ja with any code other than -1 is
                            // rethrown, and the link setting is left as the setter left it.
                            try { this.XdwLink.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.XdwLink.En = value;
                                else throw;
                            }
                        }
                        return this.XdwLink.Ja;
                    }

                // The numeric form is cast to XDW_PF.
                case XDW_ATN.PageFrom:
                    if (isInt)
                    {
                        // The number is cast to XDW_PF before the set. A leading or trailing space
                        // is tolerated by the parse.
                        if (isSet) { this.PageFrom.Value = (XDW_PF)int.Parse(value); }
                        // The int cast keeps the result numeric, for example "0" rather than an
                        // enum name.
                        return ((int)this.PageFrom.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is sent as written, with no check against XDW_PF.
                            try { this.PageFrom.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.PageFrom.En = value;
                                else throw;
                            }
                        }
                        return this.PageFrom.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.XdwNameInXbd:
                    // This is text only, and is passed to Ja unparsed.
                    if (isSet)
                    {
                        // An INT request still writes value as text here, because this case never
                        // consults attributeType.
                        try { this.XdwNameInXbd.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.XdwNameInXbd.En = value;
                            else throw;
                        }
                    }
                    // The name comes back from Ja after any write.
                    return this.XdwNameInXbd.Ja;

                // XdwPage is a plain int, so "3" is passed as 3 without a cast.
                case XDW_ATN.XdwPage:
                    if (isInt)
                    {
                        // Page numbers are not checked here: "0" and "-1" parse and reach the
                        // setter unchanged.
                        if (isSet) { this.XdwPage.Value = int.Parse(value); }
                        // Value is formatted directly, so a page of 3 is returned as "3".
                        return this.XdwPage.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // On the text path "3" is sent to Ja as a string, not as a number.
                            try { this.XdwPage.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.XdwPage.En = value;
                                else throw;
                            }
                        }

                        return this.XdwPage.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.LinkAtn_Title:
                    // This is text only, with the same Ja-then-En write rule as Text.
                    if (isSet)
                    {
                        // A title refused in Ja with -1 is written to En instead, and the Ja read
                        // that follows reports Ja's view.
                        try { this.LinkAtn_Title.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.LinkAtn_Title.En = value;
                            else throw;
                        }
                    }
                    // The title is returned as Ja text whatever attributeType was passed.
                    return this.LinkAtn_Title.Ja;

                /* 文字列 */
                case XDW_ATN.OtherFilePath:
                    // OtherFilePath is text only. Its relative flag is OtherFilePath_Relative.
                    if (isSet)
                    {
                        // The path is sent as given. Its relative flag lives in a separate
                        // property and is not changed by this write.
                        try { this.OtherFilePath.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.OtherFilePath.En = value;
                            else throw;
                        }
                    }
                    // The result is the Ja text after any write.
                    return this.OtherFilePath.Ja;

                // The numeric form is cast to XDW_PR, the same enum as XdwPath_Relative.
                case XDW_ATN.OtherFilePath_Relative:
                    if (isInt)
                    {
                        // This is the same XDW_PR cast as XdwPath_Relative, but applied to
                        // OtherFilePath_Relative only.
                        if (isSet) { this.OtherFilePath_Relative.Value = (XDW_PR)int.Parse(value); }
                        // Reading the flag as a number returns digits such as "1", with no enum
                        // name.
                        return ((int)this.OtherFilePath_Relative.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form goes to Ja unparsed, so a number string stays a string
                            // here.
                            try { this.OtherFilePath_Relative.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.OtherFilePath_Relative.En = value;
                                else throw;
                            }
                        }
                        return this.OtherFilePath_Relative.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.MailAddress:
                    // This is text only. An empty string is still written, since only null skips
                    // the write.
                    if (isSet)
                    {
                        // The address is passed through verbatim; no format check happens before
                        // the Ja write.
                        try { this.MailAddress.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            // The En retry happens only when ErrorNo is -1. Any other code leaves
                            // the method through the rethrow.
                            if (ex.ErrorNo == -1) this.MailAddress.En = value;
                            else throw;
                        }
                    }

                    // Even an empty write is followed by this read, so the caller sees Ja's value
                    // afterwards.
                    return this.MailAddress.Ja;

                // The numeric form is cast to XDW_FUSEN_COLOR, not XDW_COLOR.
                case XDW_ATN.FillColorFusen:
                    if (isInt)
                    {
                        // A decimal number is required. "-3" parses and is cast to XDW_FUSEN_COLOR
                        // without a range check here.
                        if (isSet) { this.FillColorFusen.Value = (XDW_FUSEN_COLOR)int.Parse(value); }
                        // The int cast returns the colour as digits, so the result does not name
                        // the enum member.
                        return ((int)this.FillColorFusen.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A colour name or number as text goes to Ja without parsing.
                            try { this.FillColorFusen.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.FillColorFusen.En = value;
                                else throw;
                            }
                        }
                        return this.FillColorFusen.Ja;
                    }

                // BorderWidth is a plain int, passed to Value after int.Parse with no cast.
                case XDW_ATN.BorderWidth:
                    if (isInt)
                    {
                        // Zero and negative widths parse and are passed to the setter unchanged.
                        if (isSet) { this.BorderWidth.Value = int.Parse(value); }
                        // The width is formatted as a plain number, for example "2" for 2.
                        return this.BorderWidth.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // On the text path a fractional width such as "1.5" is not rejected
                            // here; only the setter can refuse it.
                            try { this.BorderWidth.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.BorderWidth.En = value;
                                else throw;
                            }
                        }
                        return this.BorderWidth.Ja;
                    }

                // The numeric form is cast to XDW_COLOR.
                case XDW_ATN.BorderColor:
                    if (isInt)
                    {
                        // The same XDW_COLOR cast as ForeColor, but the value is written only to
                        // BorderColor.
                        if (isSet) { this.BorderColor.Value = (XDW_COLOR)int.Parse(value); }
                        // The result is the number the getter reports, formatted as decimal
                        // digits.
                        return ((int)this.BorderColor.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // If Ja refuses with -1, the same string is offered to En.
                            try { this.BorderColor.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.BorderColor.En = value;
                                else throw;
                            }
                        }
                        return this.BorderColor.Ja;
                    }

                // The numeric form is cast to XDW_TOGGLE.
                case XDW_ATN.BorderTransparent:
                    if (isInt)
                    {
                        // Any parsed Int32 is cast to XDW_TOGGLE, so "5" reaches the setter as
                        // (XDW_TOGGLE)5.
                        if (isSet) { this.BorderTransparent.Value = (XDW_TOGGLE)int.Parse(value); }
                        // A read with value null returns the toggle as digits with no setter call.
                        return ((int)this.BorderTransparent.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is not mapped to 0 or 1 before it reaches Ja.
                            try { this.BorderTransparent.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.BorderTransparent.En = value;
                                else throw;
                            }
                        }
                        return this.BorderTransparent.Ja;
                    }

                // The numeric form is cast to XDW_LINE_AH_TYPE.
                case XDW_ATN.ArrowheadType:
                    if (isInt)
                    {
                        // The number is cast to XDW_LINE_AH_TYPE. ArrowheadStyle has its own enum
                        // and case and is not changed here.
                        if (isSet) { this.ArrowheadType.Value = (XDW_LINE_AH_TYPE)int.Parse(value); }
                        // The returned digits follow the setter, so a successful write is reported
                        // back as a number.
                        return ((int)this.ArrowheadType.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is written without parsing, with Ja tried first.
                            try { this.ArrowheadType.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.ArrowheadType.En = value;
                                else throw;
                            }
                        }
                        return this.ArrowheadType.Ja;
                    }

                // The numeric form is cast to XDW_LINE_AH_STYLE.
                case XDW_ATN.ArrowheadStyle:
                    if (isInt)
                    {
                        // A failed parse leaves ArrowheadStyle unchanged, because the setter is
                        // never reached.
                        if (isSet) { this.ArrowheadStyle.Value = (XDW_LINE_AH_STYLE)int.Parse(value); }
                        // The int cast produces digits such as "0" rather than an enum name.
                        return ((int)this.ArrowheadStyle.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A -1 refusal from Ja leads to one En write and no further attempt.
                            try { this.ArrowheadStyle.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.ArrowheadStyle.En = value;
                                else throw;
                            }
                        }
                        return this.ArrowheadStyle.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.Points:
                    // Points is text only. The string is handed to Ja as a whole, and nothing here
                    // splits or parses it.
                    if (isSet)
                    {
                        // The points string is passed as one value; its separators and coordinates
                        // are not checked here.
                        try { this.Points.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            // The En retry sends the same whole string; no part of it is
                            // reformatted.
                            if (ex.ErrorNo == -1) this.Points.En = value;
                            else throw;
                        }
                    }
                    // The returned text is Ja's, which may differ from value if the write went to
                    // En.
                    return this.Points.Ja;

                // The numeric form is cast to XDW_BORDER_TYPE.
                case XDW_ATN.BorderType:
                    if (isInt)
                    {
                        // The number is cast to XDW_BORDER_TYPE before the set.
                        if (isSet) { this.BorderType.Value = (XDW_BORDER_TYPE)int.Parse(value); }
                        // The result is the getter's number as decimal digits.
                        return ((int)this.BorderType.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form goes to Ja without a check against XDW_BORDER_TYPE.
                            try { this.BorderType.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.BorderType.En = value;
                                else throw;
                            }
                        }
                        return this.BorderType.Ja;
                    }

                // BorderStyle's numeric form is cast to XDW_TOGGLE, not to a border enum.
                case XDW_ATN.BorderStyle:
                    if (isInt)
                    {
                        // "1" becomes (XDW_TOGGLE)1 here. This is the same cast used for the
                        // transparency and fill toggles.
                        if (isSet) { this.BorderStyle.Value = (XDW_TOGGLE)int.Parse(value); }
                        // Read-back is digits, so a caller comparing with enum names must convert
                        // them first.
                        return ((int)this.BorderStyle.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text path writes Ja first, and En only on -1.
                            try { this.BorderStyle.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.BorderStyle.En = value;
                                else throw;
                            }
                        }
                        return this.BorderStyle.Ja;
                    }

                // FillStyle's numeric form is cast to XDW_TOGGLE.
                case XDW_ATN.FillStyle:
                    if (isInt)
                    {
                        // A parse failure throws before the setter, so FillStyle keeps its
                        // previous value.
                        if (isSet) { this.FillStyle.Value = (XDW_TOGGLE)int.Parse(value); }
                        // The int cast keeps the result numeric, such as "0" or "1".
                        return ((int)this.FillStyle.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // Text written here is not converted to a toggle number first.
                            try { this.FillStyle.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.FillStyle.En = value;
                                else throw;
                            }
                        }
                        return this.FillStyle.Ja;
                    }

                // The numeric form is cast to XDW_COLOR.
                case XDW_ATN.FillColor:
                    if (isInt)
                    {
                        // FillColor uses XDW_COLOR, while FillColorFusen above uses
                        // XDW_FUSEN_COLOR. The same digits therefore go to different enum types
                        // depending on the case.
                        if (isSet) { this.FillColor.Value = (XDW_COLOR)int.Parse(value); }
                        // The colour is returned as the getter's number in decimal.
                        return ((int)this.FillColor.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A DocuWorksException with a code other than -1 is rethrown, and En
                            // is not tried.
                            try { this.FillColor.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.FillColor.En = value;
                                else throw;
                            }
                        }
                        return this.FillColor.Ja;
                    }

                // The numeric form is cast to XDW_TOGGLE.
                case XDW_ATN.FillTransparent:
                    if (isInt)
                    {
                        // Any Int32 is cast to XDW_TOGGLE here, as in the other toggles.
                        if (isSet) { this.FillTransparent.Value = (XDW_TOGGLE)int.Parse(value); }
                        // With value null this is a single Value get, formatted as digits.
                        return ((int)this.FillTransparent.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is handed to Ja as written.
                            try { this.FillTransparent.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.FillTransparent.En = value;
                                else throw;
                            }
                        }
                        return this.FillTransparent.Ja;
                    }


                /* 文字列 */
                case XDW_ATN.TopField:
                    // This is text only, with an INT request treated as STRING.
                    if (isSet)
                    {
                        // An INT request still writes value as text, since this case has no
                        // numeric form.
                        try { this.TopField.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.TopField.En = value;
                            else throw;
                        }
                    }
                    // The field text is read from Ja after any write.
                    return this.TopField.Ja;

                /* 文字列 */
                case XDW_ATN.BottomField:
                    // This is text only, with an INT request treated as STRING.
                    if (isSet)
                    {
                        // The write goes through Ja first and reaches En only on ErrorNo -1.
                        try { this.BottomField.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.BottomField.En = value;
                            else throw;
                        }
                    }
                    // Even after an En fallback, the result is the Ja text.
                    return this.BottomField.Ja;

                // The numeric form is cast to XDW_STAMP_DATE_STYLE.
                case XDW_ATN.DateStyle:
                    if (isInt)
                    {
                        // The parsed number is cast to XDW_STAMP_DATE_STYLE. DateOrder and
                        // DateFormat have separate cases and are not touched.
                        if (isSet) { this.DateStyle.Value = (XDW_STAMP_DATE_STYLE)int.Parse(value); }
                        // The style is returned as decimal digits, with no enum name.
                        return ((int)this.DateStyle.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is sent unparsed, so a number string is not checked
                            // against the enum here.
                            try { this.DateStyle.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.DateStyle.En = value;
                                else throw;
                            }
                        }

                        return this.DateStyle.Ja;
                    }

                // The numeric form is cast to XDW_TOGGLE.
                case XDW_ATN.BasisYearStyle:
                    if (isInt)
                    {
                        // "0" and "1" are cast to XDW_TOGGLE. BasisYear itself is a separate
                        // plain-int case and is not changed here.
                        if (isSet) { this.BasisYearStyle.Value = (XDW_TOGGLE)int.Parse(value); }
                        // The toggle is reported as digits after any write.
                        return ((int)this.BasisYearStyle.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // Text written here goes to Ja without conversion to a toggle number.
                            try { this.BasisYearStyle.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.BasisYearStyle.En = value;
                                else throw;
                            }
                        }

                        return this.BasisYearStyle.Ja;
                    }

                // BasisYear is a plain int. A four-digit "2000" parses to 2000 and is passed
                // without a cast.
                case XDW_ATN.BasisYear:
                    if (isInt)
                    {
                        // A two-digit "99" parses to 99 and is passed as is; no century is added
                        // here.
                        if (isSet) { this.BasisYear.Value = int.Parse(value); }
                        // The year is formatted without grouping, so 2000 comes back as "2000".
                        return this.BasisYear.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // On the text path the year string reaches Ja without parsing, so
                            // non-digits are not caught here.
                            try { this.BasisYear.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.BasisYear.En = value;
                                else throw;
                            }
                        }

                        return this.BasisYear.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.DateField_FirstChar:
                    // This is text only, passed to Ja unparsed.
                    if (isSet)
                    {
                        // The character text is not checked for length here, so a longer string is
                        // still offered to Ja.
                        try { this.DateField_FirstChar.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.DateField_FirstChar.En = value;
                            else throw;
                        }
                    }
                    // The result is Ja's text after any write.
                    return this.DateField_FirstChar.Ja;

                /* 文字列 */
                case XDW_ATN.YearField:
                    // This is text only. YearField, MonthField and DayField share the same
                    // Ja-then-En rule.
                    if (isSet)
                    {
                        // An INT request still writes value as text here.
                        try { this.YearField.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.YearField.En = value;
                            else throw;
                        }
                    }
                    // The year field is returned as Ja text whatever attributeType was passed.
                    return this.YearField.Ja;

                /* 文字列 */
                case XDW_ATN.MonthField:
                    // This is text only.
                    if (isSet)
                    {
                        // A -1 from Ja leads to one En write with the same string.
                        try { this.MonthField.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.MonthField.En = value;
                            else throw;
                        }
                    }
                    // The read follows the write, so the caller sees Ja's view afterwards.
                    return this.MonthField.Ja;

                /* 文字列 */
                case XDW_ATN.DayField:
                    // This is text only.
                    if (isSet)
                    {
                        // Only DocuWorksException is caught; other exception types leave the
                        // method directly.
                        try { this.DayField.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.DayField.En = value;
                            else throw;
                        }
                    }
                    // The day field is read from Ja even if the value was stored in En.
                    return this.DayField.Ja;

                /* 文字列 */
                case XDW_ATN.DateFormat:
                    // DateFormat is text only. The string is not parsed here.
                    if (isSet)
                    {
                        // The format string goes to Ja verbatim; no placeholders are checked here.
                        try { this.DateFormat.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.DateFormat.En = value;
                            else throw;
                        }
                    }
                    // The returned format is Ja's text after any write.
                    return this.DateFormat.Ja;

                // The numeric form is cast to XDW_STAMP_DATE_ORDER.
                case XDW_ATN.DateOrder:
                    if (isInt)
                    {
                        // The number is cast to XDW_STAMP_DATE_ORDER before the set. A parse
                        // failure leaves the order unchanged.
                        if (isSet) { this.DateOrder.Value = (XDW_STAMP_DATE_ORDER)int.Parse(value); }
                        // The order is returned as decimal digits rather than a member name.
                        return ((int)this.DateOrder.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form goes to Ja without a check against the enum.
                            try { this.DateOrder.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.DateOrder.En = value;
                                else throw;
                            }
                        }
                        return this.DateOrder.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.StampDate:
                    // StampDate is text only. No date parsing happens here, so any string reaches
                    // Ja as given.
                    if (isSet)
                    {
                        // The date string is written with no parsing or culture conversion on the
                        // way to Ja.
                        try { this.StampDate.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.StampDate.En = value;
                            else throw;
                        }
                    }

                    // The result is Ja's text, which may be in a different form from the string
                    // written.
                    return this.StampDate.Ja;

                // The numeric form is cast to XDW_POLYGON_CLOSE.
                case XDW_ATN.Close:
                    if (isInt)
                    {
                        // The number is cast to XDW_POLYGON_CLOSE; "1" becomes
                        // (XDW_POLYGON_CLOSE)1.
                        if (isSet) { this.Close.Value = (XDW_POLYGON_CLOSE)int.Parse(value); }
                        // The read-back is digits produced by the int cast.
                        return ((int)this.Close.Value).ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is sent unparsed to Ja.
                            try { this.Close.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.Close.En = value;
                                else throw;
                            }
                        }
                        return this.Close.Ja;
                    }

                // The position and size cases that follow are all plain ints. Negative numbers
                // parse and are passed on without a cast.
                case XDW_ATN.HorPos:
                    if (isInt)
                    {
                        // "-100" parses to -100 and reaches the setter without a range check.
                        if (isSet) { this.HorPos.Value = int.Parse(value); }
                        // Value is formatted as a plain int, so a negative position keeps its
                        // minus sign in the result.
                        return this.HorPos.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // On the text path the position string is not parsed here, so "10.5"
                            // is offered to Ja as written.
                            try { this.HorPos.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.HorPos.En = value;
                                else throw;
                            }
                        }
                        return this.HorPos.Ja;
                    }

                // This is a plain int, parsed with int.Parse.
                case XDW_ATN.VerPos:
                    if (isInt)
                    {
                        // VerPos is set on its own, so writing it leaves HorPos as it was.
                        if (isSet) { this.VerPos.Value = int.Parse(value); }
                        // A read-only call costs one Value get and no parse.
                        return this.VerPos.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A -1 from the Ja write leads to the En write with the same string.
                            try { this.VerPos.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.VerPos.En = value;
                                else throw;
                            }
                        }
                        return this.VerPos.Ja;
                    }

                // This is a plain int. "0" is passed as 0.
                case XDW_ATN.Width:
                    if (isInt)
                    {
                        // A negative width such as "-5" parses and is passed as -5; nothing here
                        // rejects it.
                        if (isSet) { this.Width.Value = int.Parse(value); }
                        // The result is the width as decimal digits.
                        return this.Width.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The width text goes to Ja unparsed.
                            try { this.Width.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.Width.En = value;
                                else throw;
                            }
                        }
                        return this.Width.Ja;
                    }

                // This is a plain int, same parsing rules as Width.
                case XDW_ATN.Height:
                    if (isInt)
                    {
                        // Height is set independently of Width; no aspect or size relation is
                        // enforced here.
                        if (isSet) { this.Height.Value = int.Parse(value); }
                        // The height is returned as the getter's number in decimal.
                        return this.Height.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is sent to Ja first, with En only as the -1 fallback.
                            try { this.Height.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.Height.En = value;
                                else throw;
                            }
                        }
                        return this.Height.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.HorPosRight:
                    if (isInt)
                    {
                        // The parsed number is passed on unchanged, with no comparison against
                        // HorPos.
                        if (isSet) { this.HorPosRight.Value = int.Parse(value); }
                        // The result is decimal digits after any write.
                        return this.HorPosRight.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // Text written here is not parsed, so a unit suffix reaches Ja as
                            // typed.
                            try { this.HorPosRight.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.HorPosRight.En = value;
                                else throw;
                            }
                        }
                        return this.HorPosRight.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.VerPosBottom:
                    if (isInt)
                    {
                        // This case writes VerPosBottom only; VerPos is not read or adjusted.
                        if (isSet) { this.VerPosBottom.Value = int.Parse(value); }
                        // A read with value null formats the current Value without any setter
                        // call.
                        return this.VerPosBottom.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A DocuWorksException with a code other than -1 is rethrown
                            // unchanged.
                            try { this.VerPosBottom.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.VerPosBottom.En = value;
                                else throw;
                            }
                        }
                        return this.VerPosBottom.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.HorPosOrigin:
                    if (isInt)
                    {
                        // Any Int32, including negatives, is passed to the setter as parsed.
                        if (isSet) { this.HorPosOrigin.Value = int.Parse(value); }
                        // The origin is returned as plain digits.
                        return this.HorPosOrigin.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form goes to Ja without parsing.
                            try { this.HorPosOrigin.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.HorPosOrigin.En = value;
                                else throw;
                            }
                        }
                        return this.HorPosOrigin.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.VerPosOrigin:
                    if (isInt)
                    {
                        // A parse failure throws FormatException and leaves VerPosOrigin
                        // unchanged.
                        if (isSet) { this.VerPosOrigin.Value = int.Parse(value); }
                        // The result is the number the getter reports, in decimal.
                        return this.VerPosOrigin.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // On -1 the same value is offered to En once.
                            try { this.VerPosOrigin.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.VerPosOrigin.En = value;
                                else throw;
                            }
                        }
                        return this.VerPosOrigin.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.HorPosPageBased:
                    if (isInt)
                    {
                        // The parsed number goes to HorPosPageBased only; HorPos is not recomputed
                        // here.
                        if (isSet) { this.HorPosPageBased.Value = int.Parse(value); }
                        // The page-based position is returned as decimal digits.
                        return this.HorPosPageBased.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is written without conversion between coordinate
                            // systems.
                            try { this.HorPosPageBased.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.HorPosPageBased.En = value;
                                else throw;
                            }
                        }
                        return this.HorPosPageBased.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.VerPosPageBased:
                    if (isInt)
                    {
                        // "+20" parses to 20 and is set as is.
                        if (isSet) { this.VerPosPageBased.Value = int.Parse(value); }
                        // The value read back is formatted without a plus sign.
                        return this.VerPosPageBased.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text path sends the string exactly as given to Ja.
                            try { this.VerPosPageBased.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.VerPosPageBased.En = value;
                                else throw;
                            }
                        }
                        return this.VerPosPageBased.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.HorPosOriginPageBased:
                    if (isInt)
                    {
                        // The number goes to the setter with no range check on this line.
                        if (isSet) { this.HorPosOriginPageBased.Value = int.Parse(value); }
                        // With value null this is a plain read of Value, formatted as digits.
                        return this.HorPosOriginPageBased.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A DocuWorksException other than -1 escapes through the rethrow.
                            try { this.HorPosOriginPageBased.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.HorPosOriginPageBased.En = value;
                                else throw;
                            }
                        }
                        return this.HorPosOriginPageBased.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.VerPosOriginPageBased:
                    if (isInt)
                    {
                        // A non-numeric string throws before VerPosOriginPageBased is written.
                        if (isSet) { this.VerPosOriginPageBased.Value = int.Parse(value); }
                        // The result is the getter's number in decimal.
                        return this.VerPosOriginPageBased.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form is written unparsed, Ja first.
                            try { this.VerPosOriginPageBased.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.VerPosOriginPageBased.En = value;
                                else throw;
                            }
                        }
                        return this.VerPosOriginPageBased.Ja;
                    }

                // This is a plain int. Left, Top, Right and Bottom are each set independently, so
                // no ordering between them is checked here.
                case XDW_ATN.Left:
                    if (isInt)
                    {
                        // "-1" parses to -1 and is passed on without a check against Right.
                        if (isSet) { this.Left.Value = int.Parse(value); }
                        // The left edge is returned as plain digits.
                        return this.Left.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form goes to Ja as written.
                            try { this.Left.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.Left.En = value;
                                else throw;
                            }
                        }
                        return this.Left.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.Top:
                    if (isInt)
                    {
                        // The top edge is written alone; Bottom is not read or adjusted.
                        if (isSet) { this.Top.Value = int.Parse(value); }
                        // A read-only call formats the current Value without parsing anything.
                        return this.Top.Value.ToString();
                    }
                    else
                    {
                        if (isSet) 
                        {
                            // On -1 the same string goes to En.
                            try { this.Top.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.Top.En = value;
                                else throw;
                            }
                        }
                        return this.Top.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.Right:
                    if (isInt)
                    {
                        // Any Int32 parses and is set, including one smaller than Left.
                        if (isSet) { this.Right.Value = int.Parse(value); }
                        // The right edge is returned as decimal digits after any write.
                        return this.Right.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // A DocuWorksException with a code other than -1 is rethrown.
                            try { this.Right.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.Right.En = value;
                                else throw;
                            }
                        }
                        return this.Right.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.Bottom:
                    if (isInt)
                    {
                        // The parsed number is set without a comparison against Top.
                        if (isSet) { this.Bottom.Value = int.Parse(value); }
                        // The result is the getter's number in decimal.
                        return this.Bottom.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form reaches Ja unparsed.
                            try { this.Bottom.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.Bottom.En = value;
                                else throw;
                            }
                        }
                        return this.Bottom.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.HorPosSpecified:
                    if (isInt)
                    {
                        // The parsed number goes to HorPosSpecified only.
                        if (isSet) { this.HorPosSpecified.Value = int.Parse(value); }
                        // The result is decimal digits from the getter.
                        return this.HorPosSpecified.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // Ja is tried first, then En only on -1.
                            try { this.HorPosSpecified.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.HorPosSpecified.En = value;
                                else throw;
                            }
                        }
                        return this.HorPosSpecified.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.VerPosSpecified:
                    if (isInt)
                    {
                        // A parse failure leaves VerPosSpecified as it was.
                        if (isSet) { this.VerPosSpecified.Value = int.Parse(value); }
                        // A read-only call costs one Value get.
                        return this.VerPosSpecified.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text is offered to Ja exactly as given.
                            try { this.VerPosSpecified.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.VerPosSpecified.En = value;
                                else throw;
                            }
                        }
                        return this.VerPosSpecified.Ja;
                    }

                // HorVec is a plain int, and negative values pass through unchanged.
                case XDW_ATN.HorVec:
                    if (isInt)
                    {
                        // HorVec is written alone; VerVec is not changed by this call.
                        if (isSet) { this.HorVec.Value = int.Parse(value); }
                        // A negative vector is formatted with its minus sign, for example "-4".
                        return this.HorVec.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The vector text goes to Ja without parsing.
                            try { this.HorVec.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.HorVec.En = value;
                                else throw;
                            }
                        }
                        return this.HorVec.Ja;
                    }

                // VerVec is a plain int, and negative values pass through unchanged.
                case XDW_ATN.VerVec:
                    if (isInt)
                    {
                        // "-4" parses to -4 and is passed on without a cast.
                        if (isSet) { this.VerVec.Value = int.Parse(value); }
                        // The result is the getter's number in decimal.
                        return this.VerVec.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // On a -1 refusal, the same text is written to En.
                            try { this.VerVec.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.VerVec.En = value;
                                else throw;
                            }
                        }
                        return this.VerVec.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.HorPosStart:
                    if (isInt)
                    {
                        // The start position is set on its own; HorVec is not used to derive
                        // anything here.
                        if (isSet) { this.HorPosStart.Value = int.Parse(value); }
                        // The start position is returned as decimal digits.
                        return this.HorPosStart.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // The text form goes to Ja unparsed.
                            try { this.HorPosStart.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.HorPosStart.En = value;
                                else throw;
                            }
                        }
                        return this.HorPosStart.Ja;
                    }

                // This is a plain int.
                case XDW_ATN.VerPosStart:
                    if (isInt)
                    {
                        // A parse failure throws before the setter runs, leaving VerPosStart
                        // unchanged.
                        if (isSet) { this.VerPosStart.Value = int.Parse(value); }
                        // With value null this is a plain Value read, formatted as digits.
                        return this.VerPosStart.Value.ToString();
                    }
                    else
                    {
                        if (isSet)
                        {
                            // Any DocuWorksException code other than -1 is rethrown.
                            try { this.VerPosStart.Ja = value; }
                            catch (DocuWorksException ex)
                            {
                                if (ex.ErrorNo == -1) this.VerPosStart.En = value;
                                else throw;
                            }
                        }
                        return this.VerPosStart.Ja;
                    }

                /* 文字列 */
                case XDW_ATN.Key:
                    // Key is text only.
                    if (isSet)
                    {
                        // The key text is written verbatim; an INT request does not change that.
                        try { this.Key.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.Key.En = value;
                            else throw;
                        }
                    }
                    // The key is read from Ja after any write.
                    return this.Key.Ja;

                /* 文字列 */
                case XDW_ATN.TextOnFusen:
                    // This is text only.
                    if (isSet)
                    {
                        // The text is offered to Ja first and to En only on -1.
                        try { this.TextOnFusen.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.TextOnFusen.En = value;
                            else throw;
                        }
                    }
                    // The result is Ja's text, even if the write went to En.
                    return this.TextOnFusen.Ja;

                /* 文字列 */
                case XDW_ATN.TextRecursiveOnFusen:
                    // This is text only. It is the last handled kind, and anything else falls to
                    // the default branch.
                    if (isSet)
                    {
                        // An INT request still writes value as text here.
                        try { this.TextRecursiveOnFusen.Ja = value; }
                        catch (DocuWorksException ex)
                        {
                            if (ex.ErrorNo == -1) this.TextRecursiveOnFusen.En = value;
                            else throw;
                        }
                    }
                    // The text comes back from Ja after any write.
                    return this.TextRecursiveOnFusen.Ja;
                // Attribute kinds without a case return an empty string and ignore value, so
                // nothing is written. Callers get the same "" here as for an attribute whose text
                // is empty.
                default:
                    // An XDW_ATN value with no case, including a number cast to XDW_ATN that names
                    // no member, gets "" without an exception. This holds even when value is not
                    // null or is not numeric.
                    return "";
            }
        }
    }
}
