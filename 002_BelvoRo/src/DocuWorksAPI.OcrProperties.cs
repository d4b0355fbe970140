/*
 * Wraps several OCR setting enums, each in a small class that holds one enum value and converts it
 * to and from English member names, Japanese member names, integers, the matching Japanese-named
 * enum, or another wrapper of the same class. In each class, Value reads and writes the raw field,
 * En and Ja parse or print names through Enum.Parse and ToString, and Any picks one of those paths
 * from the runtime type of its argument. The string and object constructors go through Any, so
 * they share its parsing and its error handling. A failed conversion surfaces as a
 * DocuWorksException with the rejected input in its message. The first six classes also give
 * IsDefined and HasFlag checks against the English enum.
 */
using System;

using CBool = System.Byte;

namespace BelvoRo
{
#pragma warning disable CS1591

  public static partial class DocuWorksAPI
  {
    //以下、　OCR関連
    public partial class PropertyOcrForm
    {
      /// <summary>
      /// The setter does no range check, so a number that names no member can be stored;
      /// IsDefined() tells whether the current value is a declared member.
      /// </summary>
      public XDW_OCR_FORM Value
      {
        get
        {
          return this.mValue;
        }
        set
        {
          this.mValue = value;
        }
      }
      /// <summary>
      /// The getter gives the English member name, or the number as text when the stored value has
      /// no name. The setter uses case-sensitive Enum.Parse, which also accepts a numeric string
      /// such as "2" or a comma-separated list of names. A null, empty or unknown string makes
      /// Parse throw; that is rethrown as DocuWorksException quoting the input, and the stored
      /// value is left unchanged.
      /// </summary>
      public string En
      {
        get { return mValue.ToString(); }
        set
        {
          try
          {
            this.mValue = (XDW_OCR_FORM)Enum.Parse(typeof(XDW_OCR_FORM), value);
          }
          catch
          {
            throw new DocuWorksException("OCRフォームに使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      /// <summary>
      /// Both directions go through the Japanese twin enum by casting the stored number. Japanese
      /// and English names therefore match only because the two enums give each member the same
      /// underlying number.
      /// </summary>
      public string Ja
      {
        get { return ((XDW_OCR_FORM_JA)mValue).ToString(); }
        set
        {
          try
          {
            this.mValue = (XDW_OCR_FORM)Enum.Parse(typeof(XDW_OCR_FORM_JA), value);
          }
          catch
          {
            throw new DocuWorksException("OCRフォームに使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      /// <summary>
      /// The getter returns the Japanese name as a string, so what is read back usually has a
      /// different type from what was written.
      /// </summary>
      public object Any
      {
        get { return Ja; }
        set
        {
          // A null argument is ignored and the current value stays; no exception is raised.
          if (value == null)
          {
            return;
          }
          // The filter below wraps any exception other than DocuWorksException, including the bare
          // Exception thrown for unsupported types. A DocuWorksException raised by Ja or En passes
          // through unchanged, keeping its own message.
          try
          {
            string s = value as string;
            if (s != null)
            {
              try
              {
                // Japanese names are tried first. The English parse runs only when the caught
                // exception has ErrorNo -1; any other DocuWorksException from Ja propagates
                // without the English attempt.
                this.Ja = s;
              }
              catch (DocuWorksException ex) when (ex.ErrorNo == -1)
              {
                // If the English parse also fails, its DocuWorksException escapes the outer filter
                // as it is, so the caller sees the En message.
                this.En = s;
              }
            }
            else if (value is int)
            {
              // A boxed int is cast with no check that the number names a member, so 99 is stored
              // as 99 and En would then print "99". Only an exact boxed int takes this branch; a
              // boxed long or short falls to the final else and is rejected.
              int ii = (int)value;
              this.mValue = (XDW_OCR_FORM)ii;
            }
            else if (value is XDW_OCR_FORM)
            {
              XDW_OCR_FORM xof = (XDW_OCR_FORM)value;
              this.mValue = xof;
            }
            else if (value is XDW_OCR_FORM_JA)
            {
              XDW_OCR_FORM_JA xofja = (XDW_OCR_FORM_JA)value;
              this.mValue = (XDW_OCR_FORM)xofja;
            }
            else if (value is PropertyOcrForm)
            {
              PropertyOcrForm pof = value as PropertyOcrForm;
              if (pof != null)
              {
                // Copies the other wrapper's enum value. Enums are value types, so later changes
                // to either instance do not reach the other.
                this.mValue = pof.Value;
              }
            }
            else
            {
              // Any type not matched above ends here. The bare Exception only signals the catch
              // below, which rebuilds the error with the argument's ToString text.
              throw new Exception();
            }

          }
          catch (Exception ex) when (!(ex is DocuWorksException))
          {
            throw new DocuWorksException(string.Format("OCRフォームに使用できない値が指定されています。指定された値 [{0}]", value));
          }
        }
      }

      #region IsDefined,HasFlag
      /// <summary>
      /// False for a bitwise combination of members unless that combined number is itself declared.
      /// For example, 1|2 = 3 counts only if some member equals 3.
      /// </summary>
      public bool IsDefined()
      {
        return Enum.IsDefined(typeof(XDW_OCR_FORM), mValue);
      }

      /// <summary>
      /// The argument overloads ignore the stored value and test only what is passed in.
      /// </summary>
      public bool IsDefined(XDW_OCR_FORM value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_FORM), value);
      }
      /// <summary>
      /// Converts the Japanese enum by number, so this answers whether the English type declares
      /// the same numeric value.
      /// </summary>
      public bool IsDefined(XDW_OCR_FORM_JA value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_FORM), (XDW_OCR_FORM)value);
      }
      /// <summary>
      /// Lets a caller check a raw number before assigning it through the int path of Any, which
      /// stores any number unchecked.
      /// </summary>
      public bool IsDefined(int value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_FORM), value);
      }
      /// <summary>
      /// The name lookup is exact and case-sensitive and does not match numeric strings. So
      /// IsDefined("2") is false even though En and Any accept "2", and a null string makes
      /// Enum.IsDefined throw instead of returning false.
      /// </summary>
      public bool IsDefined(string value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_FORM), value) || Enum.IsDefined(typeof(XDW_OCR_FORM_JA), value);
      }

      /// <summary>
      /// Enum.HasFlag is true when every bit of the argument is also set in Value. With Value 3, an
      /// argument of 1 gives true and 4 gives false; an argument of zero always gives true.
      /// </summary>
      public bool HasFlag(XDW_OCR_FORM value)
      {
        return this.Value.HasFlag(value);
      }
      public bool HasFlag(XDW_OCR_FORM_JA value)
      {
        return this.Value.HasFlag((XDW_OCR_FORM)value);
      }
      /// <summary>
      /// The int is cast without a definedness check, so any bit pattern can be tested.
      /// </summary>
      public bool HasFlag(int value)
      {
        return this.Value.HasFlag((XDW_OCR_FORM)value);
      }
      /// <summary>
      /// Parses the text through a temporary wrapper, so Japanese, English and numeric strings are
      /// all accepted. Any failure, such as an unknown name, gives false instead of an exception.
      /// </summary>
      public bool HasFlag(string value)
      {
        try
        {
          // The string constructor sends the text through Any. A null string is ignored there, so
          // the temporary keeps its starting value and the result depends on that value.
          var pof = new PropertyOcrForm(value);
          return this.Value.HasFlag(pof.Value);
        }
        catch { }
        return false;
      }
      #endregion IsDefined,HasFlag
    }
    /// <summary>
    /// Applies the same conversion pattern to XDW_OCR_COLUMN, with AUTO as the value set by the
    /// parameterless constructor.
    /// </summary>
    public class PropertyOcrColumn
    {
      /// <summary>
      /// The only state of the wrapper; every property and check in this class reads or writes this
      /// field.
      /// </summary>
      private XDW_OCR_COLUMN mValue;
      public PropertyOcrColumn()
      {
        this.mValue = XDW_OCR_COLUMN.AUTO;
      }
      public PropertyOcrColumn(XDW_OCR_COLUMN value)
      {
        this.mValue = value;
      }
      /// <summary>
      /// Delegates to Any, so a null argument leaves the field at the enum's zero value instead of
      /// the AUTO chosen above, and an unusable string makes the constructor throw
      /// DocuWorksException.
      /// </summary>
      public PropertyOcrColumn(string value)
      {
        this.Any = value;
      }
      /// <summary>
      /// Overload resolution picks this for non-string arguments such as ints, enums or another
      /// PropertyOcrColumn; string arguments bind to the overload above, which behaves the same.
      /// </summary>
      public PropertyOcrColumn(object value)
      {
        this.Any = value;
      }
      public XDW_OCR_COLUMN Value
      {
        get
        {
          return this.mValue;
        }
        set
        {
          this.mValue = value;
        }
      }
      public string En
      {
        get { return mValue.ToString(); }
        set
        {
          try
          {
            this.mValue = (XDW_OCR_COLUMN)Enum.Parse(typeof(XDW_OCR_COLUMN), value);
          }
          catch
          {
            throw new DocuWorksException("OCR段組に使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public string Ja
      {
        // A stored number with no Japanese member name prints as digits, just as En does.
        get { return ((XDW_OCR_COLUMN_JA)mValue).ToString(); }
        set
        {
          try
          {
            this.mValue = (XDW_OCR_COLUMN)Enum.Parse(typeof(XDW_OCR_COLUMN_JA), value);
          }
          catch
          {
            throw new DocuWorksException("OCR段組に使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public object Any
      {
        get { return Ja; }
        set
        {
          if (value == null)
          {
            return;
          }
          try
          {
            string s = value as string;
            if (s != null)
            {
              try
              {
                // Falls back to the English name only on ErrorNo -1, as in the form wrapper. A
                // string valid in neither enum surfaces the English-side error.
                this.Ja = s;
              }
              catch (DocuWorksException ex) when (ex.ErrorNo == -1)
              {
                this.En = s;
              }
            }
            else if (value is int)
            {
              int ii = (int)value;
              // No definedness check here; call IsDefined(int) first if only declared columns are
              // acceptable.
              this.mValue = (XDW_OCR_COLUMN)ii;
            }
            else if (value is XDW_OCR_COLUMN)
            {
              XDW_OCR_COLUMN xoc = (XDW_OCR_COLUMN)value;
              this.mValue = xoc;
            }
            else if (value is XDW_OCR_COLUMN_JA)
            {
              XDW_OCR_COLUMN_JA xocja = (XDW_OCR_COLUMN_JA)value;
              this.mValue = (XDW_OCR_COLUMN)xocja;
            }
            else if (value is PropertyOcrColumn)
            {
              PropertyOcrColumn poc = value as PropertyOcrColumn;
              if (poc != null)
              {
                this.mValue = poc.Value;
              }
            }
            else
            {
              // Reached by unsupported argument types such as double or an unrelated enum, and
              // converted below into the column error message.
              throw new Exception();
            }

          }
          catch (Exception ex) when (!(ex is DocuWorksException))
          {
            throw new DocuWorksException(string.Format("OCR段組に使用できない値が指定されています。指定された値 [{0}]", value));
          }
        }
      }
      #region IsDefined,HasFlag
      public bool IsDefined()
      {
        return Enum.IsDefined(typeof(XDW_OCR_COLUMN), mValue);
      }

      public bool IsDefined(XDW_OCR_COLUMN value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_COLUMN), value);
      }
      public bool IsDefined(XDW_OCR_COLUMN_JA value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_COLUMN), (XDW_OCR_COLUMN)value);
      }
      public bool IsDefined(int value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_COLUMN), value);
      }
      public bool IsDefined(string value)
      {
        // Checks the two enums by name only; a number written as text returns false here even
        // though Any would accept it.
        return Enum.IsDefined(typeof(XDW_OCR_COLUMN), value) || Enum.IsDefined(typeof(XDW_OCR_COLUMN_JA), value);
      }

      public bool HasFlag(XDW_OCR_COLUMN value)
      {
        return this.Value.HasFlag(value);
      }
      public bool HasFlag(XDW_OCR_COLUMN_JA value)
      {
        return this.Value.HasFlag((XDW_OCR_COLUMN)value);
      }
      public bool HasFlag(int value)
      {
        return this.Value.HasFlag((XDW_OCR_COLUMN)value);
      }
      public bool HasFlag(string value)
      {
        try
        {
          // Any exception from the temporary's construction, including an unknown name, makes this
          // method return false.
          var poc = new PropertyOcrColumn(value);
          return this.Value.HasFlag(poc.Value);
        }
        catch { }
        return false;
      }
      #endregion IsDefined,HasFlag
    }
    /// <summary>
    /// Applies the same conversion pattern to XDW_OCR_ENGINE_LEVEL, with STANDARD as the value set
    /// by the parameterless constructor.
    /// </summary>
    public class PropertyOcrEngineLevel
    {
      private XDW_OCR_ENGINE_LEVEL mValue;

      public PropertyOcrEngineLevel()
      {
        this.mValue = XDW_OCR_ENGINE_LEVEL.STANDARD;
      }
      public PropertyOcrEngineLevel(XDW_OCR_ENGINE_LEVEL value)
      {
        this.mValue = value;
      }
      public PropertyOcrEngineLevel(string value)
      {
        // A null string leaves the enum's zero value rather than STANDARD, because Any ignores
        // null.
        this.Any = value;
      }
      public PropertyOcrEngineLevel(object value)
      {
        this.Any = value;
      }
      public XDW_OCR_ENGINE_LEVEL Value
      {
        get
        {
          return this.mValue;
        }
        set
        {
          this.mValue = value;
        }
      }
      public string En
      {
        get { return mValue.ToString(); }
        set
        {
          try
          {
            this.mValue = (XDW_OCR_ENGINE_LEVEL)Enum.Parse(typeof(XDW_OCR_ENGINE_LEVEL), value);
          }
          catch
          {
            throw new DocuWorksException("OCRエンジンレベルに使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public string Ja
      {
        get { return ((XDW_OCR_ENGINE_LEVEL_JA)mValue).ToString(); }
        set
        {
          try
          {
            // Parses against the Japanese enum, then casts by number into the English type; a
            // Japanese member with no English counterpart is stored as a bare number.
            this.mValue = (XDW_OCR_ENGINE_LEVEL)Enum.Parse(typeof(XDW_OCR_ENGINE_LEVEL_JA), value);
          }
          catch
          {
            throw new DocuWorksException("OCRエンジンレベルに使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public object Any
      {
        get { return Ja; }
        set
        {
          if (value == null)
          {
            return;
          }
          try
          {
            string s = value as string;
            if (s != null)
            {
              try
              {
                // Same order as the other wrappers: Japanese first, English only after an ErrorNo
                // -1 failure.
                this.Ja = s;
              }
              catch (DocuWorksException ex) when (ex.ErrorNo == -1)
              {
                this.En = s;
              }
            }
            else if (value is int)
            {
              int ii = (int)value;
              this.mValue = (XDW_OCR_ENGINE_LEVEL)ii;
            }
            else if (value is XDW_OCR_ENGINE_LEVEL)
            {
              XDW_OCR_ENGINE_LEVEL xoel = (XDW_OCR_ENGINE_LEVEL)value;
              this.mValue = xoel;
            }
            else if (value is XDW_OCR_ENGINE_LEVEL_JA)
            {
              XDW_OCR_ENGINE_LEVEL_JA xoelja = (XDW_OCR_ENGINE_LEVEL_JA)value;
              this.mValue = (XDW_OCR_ENGINE_LEVEL)xoelja;
            }
            else if (value is PropertyOcrEngineLevel)
            {
              PropertyOcrEngineLevel poel = value as PropertyOcrEngineLevel;
              if (poel != null)
              {
                this.mValue = poel.Value;
              }
            }
            else
            {
              // Signals an unsupported argument type; the catch below replaces it with the
              // engine-level message naming the value.
              throw new Exception();
            }

          }
          catch (Exception ex) when (!(ex is DocuWorksException))
          {
            throw new DocuWorksException(string.Format("OCRエンジンレベルに使用できない値が指定されています。指定された値 [{0}]", value));
          }
        }
      }
      #region IsDefined,HasFlag
      public bool IsDefined()
      {
        return Enum.IsDefined(typeof(XDW_OCR_ENGINE_LEVEL), mValue);
      }

      public bool IsDefined(XDW_OCR_ENGINE_LEVEL value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_ENGINE_LEVEL), value);
      }
      public bool IsDefined(XDW_OCR_ENGINE_LEVEL_JA value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_ENGINE_LEVEL), (XDW_OCR_ENGINE_LEVEL)value);
      }
      public bool IsDefined(int value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_ENGINE_LEVEL), value);
      }
      public bool IsDefined(string value)
      {
        // True if the string is an exact member name of either enum; a null string throws rather
        // than returning false.
        return Enum.IsDefined(typeof(XDW_OCR_ENGINE_LEVEL), value) || Enum.IsDefined(typeof(XDW_OCR_ENGINE_LEVEL_JA), value);
      }

      public bool HasFlag(XDW_OCR_ENGINE_LEVEL value)
      {
        return this.Value.HasFlag(value);
      }
      public bool HasFlag(XDW_OCR_ENGINE_LEVEL_JA value)
      {
        return this.Value.HasFlag((XDW_OCR_ENGINE_LEVEL)value);
      }
      public bool HasFlag(int value)
      {
        return this.Value.HasFlag((XDW_OCR_ENGINE_LEVEL)value);
      }
      public bool HasFlag(string value)
      {
        try
        {
          var poel = new PropertyOcrEngineLevel(value);
          // The temporary is built only to get a parsed value for the bit test; the whole
          // parse-and-test is wrapped so any failure returns false.
          return this.Value.HasFlag(poel.Value);
        }
        catch { }
        return false;
      }
      #endregion IsDefined,HasFlag
    }
    /// <summary>
    /// This wraps XDW_OCR_MIXED_RATE. It defaults to BALANCED when built with no argument.
    /// </summary>
    public class PropertyOcrMixedRate
    {
      /// <summary>
      /// Starts at the enum's zero value until a constructor runs; only the parameterless
      /// constructor sets BALANCED.
      /// </summary>
      private XDW_OCR_MIXED_RATE mValue;

      public PropertyOcrMixedRate()
      {
        this.mValue = XDW_OCR_MIXED_RATE.BALANCED;
      }
      public PropertyOcrMixedRate(XDW_OCR_MIXED_RATE value)
      {
        this.mValue = value;
      }
      /// <summary>
      /// A null string leaves the enum's zero value instead of BALANCED.
      /// </summary>
      public PropertyOcrMixedRate(string value)
      {
        this.Any = value;
      }
      public PropertyOcrMixedRate(object value)
      {
        this.Any = value;
      }
      public XDW_OCR_MIXED_RATE Value
      {
        get
        {
          return this.mValue;
        }
        set
        {
          this.mValue = value;
        }
      }
      public string En
      {
        get { return mValue.ToString(); }
        set
        {
          try
          {
            // Enum.Parse also accepts a comma-separated list and ORs the members together, so
            // combined values can be set by name.
            this.mValue = (XDW_OCR_MIXED_RATE)Enum.Parse(typeof(XDW_OCR_MIXED_RATE), value);
          }
          catch
          {
            throw new DocuWorksException("OCR言語混在比率に使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public string Ja
      {
        get { return ((XDW_OCR_MIXED_RATE_JA)mValue).ToString(); }
        set
        {
          try
          {
            this.mValue = (XDW_OCR_MIXED_RATE)Enum.Parse(typeof(XDW_OCR_MIXED_RATE_JA), value);
          }
          catch
          {
            throw new DocuWorksException("OCR言語混在比率に使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public object Any
      {
        get { return Ja; }
        set
        {
          if (value == null)
          {
            return;
          }
          try
          {
            string s = value as string;
            if (s != null)
            {
              try
              {
                // A Japanese name parses here; any other string goes to the English parse only
                // after an ErrorNo -1 failure.
                this.Ja = s;
              }
              catch (DocuWorksException ex) when (ex.ErrorNo == -1)
              {
                this.En = s;
              }
            }
            else if (value is int)
            {
              int ii = (int)value;
              // Stores the number unchecked, as in the other wrappers.
              this.mValue = (XDW_OCR_MIXED_RATE)ii;
            }
            else if (value is XDW_OCR_MIXED_RATE)
            {
              XDW_OCR_MIXED_RATE xomr = (XDW_OCR_MIXED_RATE)value;
              this.mValue = xomr;
            }
            else if (value is XDW_OCR_MIXED_RATE_JA)
            {
              XDW_OCR_MIXED_RATE_JA xomrja = (XDW_OCR_MIXED_RATE_JA)value;
              this.mValue = (XDW_OCR_MIXED_RATE)xomrja;
            }
            else if (value is PropertyOcrMixedRate)
            {
              PropertyOcrMixedRate pomr = value as PropertyOcrMixedRate;
              if (pomr != null)
              {
                this.mValue = pomr.Value;
              }
            }
            else
            {
              // Unsupported types end here and are reported with the mixed-rate message.
              throw new Exception();
            }

          }
          catch (Exception ex) when (!(ex is DocuWorksException))
          {
            throw new DocuWorksException(string.Format("OCR言語混在比率に使用できない値が指定されています。指定された値 [{0}]", value));
          }
        }
      }
      #region IsDefined,HasFlag
      public bool IsDefined()
      {
        return Enum.IsDefined(typeof(XDW_OCR_MIXED_RATE), mValue);
      }

      public bool IsDefined(XDW_OCR_MIXED_RATE value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_MIXED_RATE), value);
      }
      public bool IsDefined(XDW_OCR_MIXED_RATE_JA value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_MIXED_RATE), (XDW_OCR_MIXED_RATE)value);
      }
      public bool IsDefined(int value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_MIXED_RATE), value);
      }
      public bool IsDefined(string value)
      {
        // IsDefined(string) checks names in both enums, while IsDefined(int) checks only the
        // English enum's numbers.
        return Enum.IsDefined(typeof(XDW_OCR_MIXED_RATE), value) || Enum.IsDefined(typeof(XDW_OCR_MIXED_RATE_JA), value);
      }

      public bool HasFlag(XDW_OCR_MIXED_RATE value)
      {
        return this.Value.HasFlag(value);
      }
      public bool HasFlag(XDW_OCR_MIXED_RATE_JA value)
      {
        return this.Value.HasFlag((XDW_OCR_MIXED_RATE)value);
      }
      public bool HasFlag(int value)
      {
        return this.Value.HasFlag((XDW_OCR_MIXED_RATE)value);
      }
      public bool HasFlag(string value)
      {
        try
        {
          // Failures while building the temporary yield false, so callers cannot tell an unknown
          // name from a clear bit.
          var pomr = new PropertyOcrMixedRate(value);
          return this.Value.HasFlag(pomr.Value);
        }
        catch { }
        return false;
      }
      #endregion IsDefined,HasFlag
    }
    /// <summary>
    /// Applies the same conversion pattern to XDW_OCR_DOCTYPE, with AUTO as the value set by the
    /// parameterless constructor.
    /// </summary>
    public class PropertyOcrDocType
    {
      private XDW_OCR_DOCTYPE mValue;
      public PropertyOcrDocType()
      {
        this.mValue = XDW_OCR_DOCTYPE.AUTO;
      }
      public PropertyOcrDocType(XDW_OCR_DOCTYPE value)
      {
        this.mValue = value;
      }
      public PropertyOcrDocType(string value)
      {
        // Goes through Any; null keeps the zero value and bad input throws DocuWorksException from
        // the constructor.
        this.Any = value;
      }
      public PropertyOcrDocType(object value)
      {
        this.Any = value;
      }
      public XDW_OCR_DOCTYPE Value
      {
        get
        {
          return this.mValue;
        }
        set
        {
          this.mValue = value;
        }
      }
      public string En
      {
        get { return mValue.ToString(); }
        set
        {
          try
          {
            this.mValue = (XDW_OCR_DOCTYPE)Enum.Parse(typeof(XDW_OCR_DOCTYPE), value);
          }
          catch
          {
            throw new DocuWorksException("OCR原稿レイアウトに使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public string Ja
      {
        get { return ((XDW_OCR_DOCTYPE_JA)mValue).ToString(); }
        set
        {
          try
          {
            // The Japanese name maps to the English value purely by the shared underlying number.
            this.mValue = (XDW_OCR_DOCTYPE)Enum.Parse(typeof(XDW_OCR_DOCTYPE_JA), value);
          }
          catch
          {
            throw new DocuWorksException("OCR原稿レイアウトに使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public object Any
      {
        get { return Ja; }
        set
        {
          if (value == null)
          {
            return;
          }
          try
          {
            string s = value as string;
            if (s != null)
            {
              try
              {
                this.Ja = s;
              }
              catch (DocuWorksException ex) when (ex.ErrorNo == -1)
              {
                // Reached only when the Japanese parse failed with ErrorNo -1; its own failure is
                // not wrapped again.
                this.En = s;
              }
            }
            else if (value is int)
            {
              int ii = (int)value;
              this.mValue = (XDW_OCR_DOCTYPE)ii;
            }
            else if (value is XDW_OCR_DOCTYPE)
            {
              XDW_OCR_DOCTYPE xod = (XDW_OCR_DOCTYPE)value;
              this.mValue = xod;
            }
            else if (value is XDW_OCR_DOCTYPE_JA)
            {
              XDW_OCR_DOCTYPE_JA xodja = (XDW_OCR_DOCTYPE_JA)value;
              this.mValue = (XDW_OCR_DOCTYPE)xodja;
            }
            else if (value is PropertyOcrDocType)
            {
              PropertyOcrDocType pod = value as PropertyOcrDocType;
              if (pod != null)
              {
                this.mValue = pod.Value;
              }
            }
            else
            {
              throw new Exception();
            }

          }
          catch (Exception ex) when (!(ex is DocuWorksException))
          {
            throw new DocuWorksException(string.Format("OCR原稿レイアウトに使用できない値が指定されています。指定された値 [{0}]", value));
          }
        }
      }
      #region IsDefined,HasFlag
      public bool IsDefined()
      {
        return Enum.IsDefined(typeof(XDW_OCR_DOCTYPE), mValue);
      }

      public bool IsDefined(XDW_OCR_DOCTYPE value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_DOCTYPE), value);
      }
      public bool IsDefined(XDW_OCR_DOCTYPE_JA value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_DOCTYPE), (XDW_OCR_DOCTYPE)value);
      }
      public bool IsDefined(int value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_DOCTYPE), value);
      }
      public bool IsDefined(string value)
      {
        // Exact, case-sensitive match against either enum's names.
        return Enum.IsDefined(typeof(XDW_OCR_DOCTYPE), value) || Enum.IsDefined(typeof(XDW_OCR_DOCTYPE_JA), value);
      }

      public bool HasFlag(XDW_OCR_DOCTYPE value)
      {
        return this.Value.HasFlag(value);
      }
      public bool HasFlag(XDW_OCR_DOCTYPE_JA value)
      {
        return this.Value.HasFlag((XDW_OCR_DOCTYPE)value);
      }
      public bool HasFlag(int value)
      {
        return this.Value.HasFlag((XDW_OCR_DOCTYPE)value);
      }
      public bool HasFlag(string value)
      {
        try
        {
          // Any exception from the temporary's construction makes this method return false.
          var pod = new PropertyOcrDocType(value);
          return this.Value.HasFlag(pod.Value);
        }
        catch { }
        return false;
      }
      #endregion IsDefined,HasFlag
    }
    /// <summary>
    /// Applies the same conversion pattern to XDW_OCR_PRIORITY, with SPEED as the value set by the
    /// parameterless constructor.
    /// </summary>
    public class PropertyOcrPriority
    {
      private XDW_OCR_PRIORITY mValue;
      public PropertyOcrPriority()
      {
        this.mValue = XDW_OCR_PRIORITY.SPEED;
      }
      public PropertyOcrPriority(XDW_OCR_PRIORITY value)
      {
        this.mValue = value;
      }
      public PropertyOcrPriority(string value)
      {
        // A null string is ignored by Any, so the field keeps the zero value instead of SPEED.
        this.Any = value;
      }
      public PropertyOcrPriority(object value)
      {
        this.Any = value;
      }
      public XDW_OCR_PRIORITY Value
      {
        get
        {
          return this.mValue;
        }
        set
        {
          this.mValue = value;
        }
      }
      public string En
      {
        get { return mValue.ToString(); }
        set
        {
          try
          {
            this.mValue = (XDW_OCR_PRIORITY)Enum.Parse(typeof(XDW_OCR_PRIORITY), value);
          }
          catch
          {
            throw new DocuWorksException("OCR優先度に使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public string Ja
      {
        get { return ((XDW_OCR_PRIORITY_JA)mValue).ToString(); }
        set
        {
          try
          {
            // A failed Japanese parse throws DocuWorksException, which Any may follow with an
            // English attempt, depending on ErrorNo.
            this.mValue = (XDW_OCR_PRIORITY)Enum.Parse(typeof(XDW_OCR_PRIORITY_JA), value);
          }
          catch
          {
            throw new DocuWorksException("OCR優先度に使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public object Any
      {
        get { return Ja; }
        set
        {
          if (value == null)
          {
            return;
          }
          try
          {
            string s = value as string;
            if (s != null)
            {
              try
              {
                this.Ja = s;
              }
              catch (DocuWorksException ex) when (ex.ErrorNo == -1)
              {
                this.En = s;
              }
            }
            else if (value is int)
            {
              int ii = (int)value;
              // A boxed int is stored as is, even when no priority member has that number.
              this.mValue = (XDW_OCR_PRIORITY)ii;
            }
            else if (value is XDW_OCR_PRIORITY)
            {
              XDW_OCR_PRIORITY xop = (XDW_OCR_PRIORITY)value;
              this.mValue = xop;
            }
            else if (value is XDW_OCR_PRIORITY_JA)
            {
              XDW_OCR_PRIORITY_JA xopja = (XDW_OCR_PRIORITY_JA)value;
              this.mValue = (XDW_OCR_PRIORITY)xopja;
            }
            else if (value is PropertyOcrPriority)
            {
              PropertyOcrPriority pop = value as PropertyOcrPriority;
              if (pop != null)
              {
                this.mValue = pop.Value;
              }
            }
            else
            {
              throw new Exception();
            }

          }
          catch (Exception ex) when (!(ex is DocuWorksException))
          {
            throw new DocuWorksException(string.Format("OCR優先度に使用できない値が指定されています。指定された値 [{0}]", value));
          }
        }
      }
      #region IsDefined,HasFlag
      public bool IsDefined()
      {
        return Enum.IsDefined(typeof(XDW_OCR_PRIORITY), mValue);
      }

      public bool IsDefined(XDW_OCR_PRIORITY value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_PRIORITY), value);
      }
      public bool IsDefined(XDW_OCR_PRIORITY_JA value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_PRIORITY), (XDW_OCR_PRIORITY)value);
      }
      public bool IsDefined(int value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_PRIORITY), value);
      }
      public bool IsDefined(string value)
      {
        return Enum.IsDefined(typeof(XDW_OCR_PRIORITY), value) || Enum.IsDefined(typeof(XDW_OCR_PRIORITY_JA), value);
      }

      public bool HasFlag(XDW_OCR_PRIORITY value)
      {
        return this.Value.HasFlag(value);
      }
      public bool HasFlag(XDW_OCR_PRIORITY_JA value)
      {
        return this.Value.HasFlag((XDW_OCR_PRIORITY)value);
      }
      public bool HasFlag(int value)
      {
        // The int is cast unchecked; zero always tests true.
        return this.Value.HasFlag((XDW_OCR_PRIORITY)value);
      }
      public bool HasFlag(string value)
      {
        try
        {
          var pop = new PropertyOcrPriority(value);
          // Japanese, English and numeric strings all work here; anything unparsable returns
          // false.
          return this.Value.HasFlag(pop.Value);
        }
        catch { }
        return false;
      }
      #endregion IsDefined,HasFlag
    }
    public partial class PropertyOcrPriorityV9
    {
      /// <summary>
      /// Holds an XDW_OCR_PRIORITY_V9 value, a priority enum separate from XDW_OCR_PRIORITY, and
      /// this class does not convert between the two.
      /// </summary>
      private XDW_OCR_PRIORITY_V9 mValue;
      public PropertyOcrPriorityV9()
      {
        // The parameterless constructor sets SPEED; the string and object constructors leave the
        // zero value until Any assigns one.
        this.mValue = XDW_OCR_PRIORITY_V9.SPEED;
      }
      public PropertyOcrPriorityV9(XDW_OCR_PRIORITY_V9 value)
      {
        this.mValue = value;
      }
      public PropertyOcrPriorityV9(string value)
      {
        // Both the string and object constructors hand their argument to Any.
        this.Any = value;
      }
      public PropertyOcrPriorityV9(object value)
      {
        this.Any = value;
      }
      public XDW_OCR_PRIORITY_V9 Value
      {
        get
        {
          return this.mValue;
        }
        set
        {
          this.mValue = value;
        }
      }
      public string En
      {
        // Prints the English member name, or digits for an undeclared number.
        get { return this.mValue.ToString(); }
        set
        {
          try
          {
            this.mValue = (XDW_OCR_PRIORITY_V9)Enum.Parse(typeof(XDW_OCR_PRIORITY_V9), value);
          }
          catch
          {
            throw new DocuWorksException("OCR優先度に使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
      public string Ja
      {
        get { return ((XDW_OCR_PRIORITY_V9_JA)mValue).ToString(); }
        set
        {
          try
          {
            // Parses against XDW_OCR_PRIORITY_V9_JA and casts back by number. An unknown or null
            // string is rethrown as DocuWorksException, and the stored value is left unchanged.
            this.mValue = (XDW_OCR_PRIORITY_V9)Enum.Parse(typeof(XDW_OCR_PRIORITY_V9_JA), value);
          }
          catch
          {
            throw new DocuWorksException("OCR優先度に使用できない値が指定されています。指定された値 [" + value + "]");
          }
        }
      }
    }
  }
  #pragma warning restore
}
