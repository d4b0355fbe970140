/*
 * Each class holds one property value (an integer, a string, a boolean, a date-time, or one of
 * several enum-backed settings) and converts it between a typed Value, English text (En), Japanese
 * text (Ja) and an untyped Any input. Most constructors that take loose input, and the Any setter
 * itself, route strings to the Ja setter first and fall back to En only when the Ja setter throws
 * a DocuWorksException whose ErrorNo is -1. Other supported types are converted directly. Any
 * non-DocuWorksException raised on the way, including the deliberate one for unsupported types, is
 * rethrown as a DocuWorksException that quotes the input. Each Any getter returns the Ja text, so
 * reading Any yields a string rather than the typed value. The enum-backed classes add IsDefined
 * and HasFlag helpers that run string input through the same parsing.
 */
#pragma warning disable CS0039
#pragma warning disable CS1591
#pragma warning disable CS1573

using System;
using System.Text;

namespace BelvoRo {
	public static partial class DocuWorksAPI {
		/// <summary>
		/// Stores a fixed-point number as a scaled int: the raw mValue is the text value multiplied
		/// by mUnit. Subclasses can override _ValidateValue to reject raw values before they are
		/// stored.
		/// </summary>
		public class PropertyInt { // 整数型
			protected int mValue;
			/// <summary>
			/// Scale factor 10^exponent, fixed at construction; mValue divided by mUnit gives the
			/// displayed number.
			/// </summary>
			protected int mUnit;

			public PropertyInt(double exponent = 0) {
				mValue = 0;
				CalcUnit(exponent);
			}
			public PropertyInt(int value, double exponent = 0) {
				mValue = value;
				CalcUnit(exponent);
			}
			/// <summary>
			/// CalcUnit must run before Any, because the Any setter parses text through Ja, which
			/// multiplies by mUnit.
			/// </summary>
			public PropertyInt(string value, double exponent = 0) {
				mValue = 0;
				CalcUnit(exponent);
				Any = value;
			}
			public PropertyInt(Object value, double exponent = 0) {
				mValue = 0;
				CalcUnit(exponent);
				Any = value;
			}

			void CalcUnit(double exponent) {
				// The result is cast to int, so exponent 2 gives mUnit 100 and exponent 0 gives 1,
				// which stores values unscaled.
				mUnit = (int)Math.Pow(10, exponent);
			}

			public virtual int Value {
				get {
					return mValue;
				}
				set {
					mValue = value;
				}
			}
			public virtual string En {
				get {
					// Dividing as decimal keeps the fraction: with mUnit 100 and mValue 1234, this
					// returns "12.34".
					return ((decimal)mValue / mUnit).ToString();
				}
				set {
					// Blank or null text leaves the current value unchanged instead of resetting
					// it to zero.
					if (String.IsNullOrWhiteSpace(value))
						return;
					decimal dValue;
					if (!decimal.TryParse(value, out dValue)) {
						throw new DocuWorksException("数字を指定してください。指定された値 [" + value + "]");
					}
					// The cast truncates toward zero: "12.345" with mUnit 100 becomes 1234.5 and
					// is stored as 1234. A product outside the int range makes the decimal-to-int
					// conversion throw OverflowException.
					int _value = (int)(dValue * mUnit);
					// Validation sees the raw scaled value and runs before assignment, so a
					// rejected value leaves mValue untouched.
					_ValidateValue(_value);
					mValue = _value;
				}
			}
			public virtual string Ja {
				get {
					// Ja behaves exactly like En for numbers. It exists so that the Ja-first path
					// in Any works for every property class.
					return ((decimal)mValue / mUnit).ToString();
				}
				set {
					if (String.IsNullOrWhiteSpace(value))
						return;
					decimal dValue;
					if (!decimal.TryParse(value, out dValue)) {
						throw new DocuWorksException("数字を指定してください。指定された値 [" + value + "]");
					}
					int _value = (int)(dValue * mUnit);
					_ValidateValue(_value);
					mValue = _value;
				}
			}
			/// <summary>
			/// Accepts strings, decimal, double, float and int, and ignores null. The getter
			/// returns the Ja string, not an int.
			/// </summary>
			public virtual object Any {
				get {
					return Ja;
				}
				set {
					if (value == null)
						return;
					try {
						{
							string s = value as string;
							if (s != null) {
								try {
									Ja = s;
								} catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
									En = s;
								}
							} else if (value is decimal){
								decimal d = (decimal)value;
								// Floating and decimal inputs are turned into text and parsed by
								// Ja, so they are scaled and validated like user text.
								Ja = d.ToString();
							} else if (value is double){
								double d = (double)value;
								Ja = d.ToString();
							} else if (value is float){
								float f = (float)value;
								Ja = f.ToString();
							} else if (value is int){
								int i = (int)value;
								// An int is stored as the raw value, bypassing both scaling and
								// _ValidateValue. With mUnit 100, Any = 5 reads back as "0.05",
								// while Any = "5" stores 500.
								mValue = i;
							} else {
								throw new Exception();
							}
						}
					} catch (Exception ex) when (!(ex is DocuWorksException)) {
						throw new DocuWorksException(string.Format("数字を指定してください。指定された値 [{0}]", value));
					}
				}
			}

			/// <summary>
			/// Hook for subclasses; the base class accepts every int.
			/// </summary>
			protected virtual void _ValidateValue(int value) {
			}
		}
		/// <summary>
		/// Holds text whose length is limited in Shift_JIS bytes rather than in characters.
		/// </summary>
		public class PropertyString { // 文字列型
			protected string mValue;
			/// <summary>
			/// Maximum byte count; int.MaxValue, the default, disables the check entirely.
			/// </summary>
			protected int mMaxLength;

			public PropertyString(int maxLength = int.MaxValue) {
				mMaxLength = maxLength;
				mValue = "";
			}

			public PropertyString(string value, int maxLength = int.MaxValue) {
				mMaxLength = maxLength;
				// Validation happens before assignment, so an over-long constructor argument
				// throws and no instance is created.
				_ValidateValue(value);
				mValue = value;
			}

			public PropertyString(Object value, int maxLength = int.MaxValue) {
				mMaxLength = maxLength;
				Any = value;
			}

			public string Value {
				get {
					return mValue;
				}
				set {
					_ValidateValue(value);
					mValue = value;
				}
			}
			public string En {
				get {
					return mValue;
				}
				set {
					_ValidateValue(value);
					mValue = value;
				}
			}
			public string Ja {
				get {
					return mValue;
				}
				set {
					_ValidateValue(value);
					mValue = value;
				}
			}
			public Object Any {
				get {
					return mValue;
				}
				set {
					// Null is stored as null, unlike the parameterless constructor, which starts
					// with an empty string. Value can therefore return null afterwards.
					if (value == null){
						mValue = null;
						return;
					}
					string sValue;
					{
						string s = value as string;
						// Non-string input is stored via ToString; for example, the int 12 becomes
						// "12" and is then length-checked as text.
						sValue = (s != null) ? s : value.ToString();
					}
					_ValidateValue(sValue);
					mValue = sValue;
				}
			}

			protected virtual void _ValidateValue(string value) {
				// The unlimited case and null values skip encoding entirely.
				if (int.MaxValue <= mMaxLength)
					return;
				if (value == null)
					return;
				// Full-width characters count as two bytes: with a limit of 4, "あい" (4 bytes)
				// passes and "あいう" (6 bytes) throws.
				int byteCount = Encoding.GetEncoding("Shift_JIS").GetByteCount(value);
				if (mMaxLength < byteCount) {
					throw new DocuWorksException(new DocuWorksException.StackInfo(1), string.Format("{0}バイト以内で指定してください。指定された値 [{1}] [バイト数:{2}]", mMaxLength, value, byteCount));
				}
			}
		}
		/// <summary>
		/// Holds a bool, parsed from text such as "true", "false", "1" or "0" in any letter case.
		/// </summary>
		public class PropertyBool { // 論理型
			private bool mValue;

			public PropertyBool() {
				mValue = false;
			}
			public PropertyBool(bool value) {
				mValue = value;
			}
			public PropertyBool(string value) {
				Any = value;
			}
			public PropertyBool(Object value) {
				Any = value;
			}

			public bool Value {
				get {
					return mValue;
				}
				set {
					mValue = value;
				}
			}
			public string En {
				get {
					// bool.ToString gives "True" or "False", which the setters below accept again
					// because they lower-case their input.
					return mValue.ToString();
				}
				set {
					// The input is lower-cased before matching. Any other text, such as "yes",
					// throws a DocuWorksException.
					switch (value.ToLower()) {
					case "false":
					case "0":
						mValue = false;
						break;
					case "true":
					case "1":
						mValue = true;
						break;
					default:
						throw new DocuWorksException("論理値として使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}
			public string Ja {
				get {
					return mValue.ToString();
				}
				set {
					switch (value.ToLower()) {
					case "false":
					case "0":
						mValue = false;
						break;
					case "true":
					case "1":
						mValue = true;
						break;
					default:
						throw new DocuWorksException("論理値として使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}
			public virtual Object Any {
				get {
					return Ja;
				}
				set {
					if (value == null)
						return;
					try {
						{
							string s = value as string;
							if (s != null) {
								try {
									Ja = s;
								} catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
									En = s;
								}
							} else if (value is int) {
								int i = (int)value;
								// Any nonzero int counts as true; for example, 2 and -1 both give
								// true.
								mValue = (i != 0) ? true : false;
							} else if (value is bool) {
								bool b = (bool)value;
								mValue = b;
							} else {
								// Another PropertyBool is accepted and its current Value is
								// copied.
								PropertyBool pb = value as PropertyBool;
								if (pb != null) {
									mValue = pb.Value;
								} else {
									throw new Exception();
								}
							}
						}
					} catch (Exception ex) when (!(ex is DocuWorksException)) {
						throw new DocuWorksException(string.Format("論理値として使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}
		}
		/// <summary>
		/// Holds a DateTime that is read and written as text, as Unix seconds, or as a Windows file
		/// time.
		/// </summary>
		public class PropertyDateTime { // 日時型
			private DateTime mValue;

			/// <summary>
			/// The empty default makes Parse store default(DateTime) rather than the current time.
			/// </summary>
			public PropertyDateTime(string value = "") {
				Parse(value);
			}
			/// <summary>
			/// This int is treated as seconds since the Unix epoch, through UtcTotalSeconds. An int
			/// passed to Any is instead read as a file time.
			/// </summary>
			public PropertyDateTime(int value) {
				UtcTotalSeconds = value;
			}
			public PropertyDateTime(DateTime value) {
				mValue = value;
			}
			public PropertyDateTime(Object value) {
				Any = value;
			}

			public DateTime Value {
				get {
					return mValue;
				}
				set {
					mValue = value;
				}
			}
			public string En {
				get {
					// In a custom format string, "/" is replaced by the current culture's date
					// separator, so the output can differ between cultures.
					return mValue.ToString("yyyy/MM/dd HH:mm:ss");
				}
				set {
					Parse(value);
				}
			}
			public string Ja {
				get {
					return mValue.ToString("yyyy/MM/dd HH:mm:ss");
				}
				set {
					Parse(value);
				}
			}
			public virtual Object Any {
				get {
					return Ja;
				}
				set {
					if (value == null)
						return;
					try {
						{
							string s = value as string;
							if (s != null) {
								Parse(s);
							} else if (value is int) {
								int i = (int)value;
								// FromFileTime reads the number as 100-nanosecond ticks since
								// 1601-01-01 UTC and returns local time. A negative value throws
								// ArgumentOutOfRangeException, which the catch below rewraps.
								mValue = DateTime.FromFileTime(i);
							} else if (value is Int64) {
								Int64 i = (Int64)value;
								mValue = DateTime.FromFileTime(i);
							} else if (value is DateTime) {
								DateTime dt = (DateTime)value;
								mValue = dt;
							} else {
								PropertyDateTime pdt = value as PropertyDateTime;
								if (pdt != null) {
									mValue = pdt.Value;
								} else {
									throw new Exception();
								}
							}
						}
					} catch (Exception ex) when (!(ex is DocuWorksException)) {
						throw new DocuWorksException(string.Format("日時として認識できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}
			public int UtcTotalSeconds {
				get {
					// ToUniversalTime treats a value whose Kind is Unspecified as local time.
					// Fractional seconds are truncated by the int cast.
					return (int)(mValue.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
				}
				set {
					// The epoch offset is built in UTC and then converted to local time. For
					// example, 86400 gives 1970-01-02 00:00 UTC, expressed in the machine's time
					// zone.
					mValue = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(value).ToLocalTime();
				}
			}

			private void Parse(string value) {
				// Blank or null text resets the value to default(DateTime) instead of keeping the
				// old value.
				if (String.IsNullOrWhiteSpace(value)) {
					mValue = new DateTime();
				} else {
					DateTime parsed;
					// TryParse uses the current culture, so the accepted date orders depend on the
					// machine's settings.
					if (!DateTime.TryParse(value, out parsed)) {
						throw new DocuWorksException("日時として認識できない値が指定されています。指定された値 [" + value + "]");
					}
					mValue = parsed;
				}
			}
		}
		/// <summary>
		/// Holds an XDW_TOGGLE. Japanese text is mapped through XDW_TOGGLE_JA, whose members are
		/// cast to XDW_TOGGLE by numeric value.
		/// </summary>
		public class PropertyToggle { // XDW_TOGGLE
			private XDW_TOGGLE mValue;

			public PropertyToggle() {
				mValue = XDW_TOGGLE.OFF;
			}
			public PropertyToggle(XDW_TOGGLE value) {
				mValue = value;
			}
			public PropertyToggle(string value) {
				Any = value;
			}
			public PropertyToggle(Object value) {
				Any = value;
			}

			public XDW_TOGGLE Value {
				get {
					return mValue;
				}
				set {
					mValue = value;
				}
			}
			public string En {
				get {
					return mValue.ToString();
				}
				set {
					if (String.IsNullOrWhiteSpace(value))
						return;
					XDW_TOGGLE newValue = XDW_TOGGLE.OFF;
					try {
						// Enum.Parse matches member names case-sensitively and also accepts
						// numeric strings. When it fails, the reOnEn and reOffEn patterns decide
						// the value, and the ON pattern is tried first.
						newValue = (XDW_TOGGLE)Enum.Parse(typeof(XDW_TOGGLE), value);
					} catch {
						if (reOnEn.IsMatch(value)) {
							newValue = XDW_TOGGLE.ON;
						} else if (reOffEn.IsMatch(value)) {
							newValue = XDW_TOGGLE.OFF;
						} else {
							throw new DocuWorksException("使用できない値が指定されています。指定された値 [" + value + "]");
						}
					}
					// The value is assigned through the Value property only after parsing
					// succeeds, so a rejected string leaves the old value in place.
					Value = newValue;
				}
			}
			public string Ja {
				get {
					// Reinterprets the stored number as an XDW_TOGGLE_JA and prints that member's
					// name. A value without a matching member prints as a number.
					return ((XDW_TOGGLE_JA)mValue).ToString();
				}
				set {
					if (String.IsNullOrWhiteSpace(value))
						return;
					XDW_TOGGLE newValue = XDW_TOGGLE.OFF;
					try {
						// Parses against the Japanese names and casts the result back, so the two
						// enums must share numeric values for the conversion to hold.
						newValue = (XDW_TOGGLE)Enum.Parse(typeof(XDW_TOGGLE_JA), value);
					} catch {
						if (reOnJa.IsMatch(value)) {
							newValue = XDW_TOGGLE.ON;
						} else if (reOffJa.IsMatch(value)) {
							newValue = XDW_TOGGLE.OFF;
						} else {
							throw new DocuWorksException("使用できない値が指定されています。指定された値 [" + value + "]");
						}
					}
					Value = newValue;
				}
			}
			public Object Any {
				get {
					return Ja;
				}
				set {
					if (value == null)
						return;
					try {
						{
							string s = value as string;
							if (s != null) {
								try {
									Ja = s;
								} catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
									En = s;
								}
							} else if (value is bool) {
								bool b = (bool)value;
								// Booleans and ints are normalized to 0 or 1. For example, an int
								// of 7 stores 1, which is unlike PropertyInherit, where an int is
								// cast directly.
								mValue = (XDW_TOGGLE)((b) ? 1 : 0);
							} else if (value is int) {
								int i = (int)value;
								mValue = (XDW_TOGGLE)((i == 0) ? 0 : 1);
							} else if (value is XDW_TOGGLE) {
								XDW_TOGGLE enumValue = (XDW_TOGGLE)value;
								mValue = enumValue;
							} else if (value is XDW_TOGGLE_JA) {
								XDW_TOGGLE_JA enumValue = (XDW_TOGGLE_JA)value;
								mValue = (XDW_TOGGLE)enumValue;
							} else {
								PropertyToggle it = value as PropertyToggle;
								if (it != null) {
									mValue = it.Value;
								} else {
									throw new Exception();
								}
							}
						}
					} catch (Exception ex) when (!(ex is DocuWorksException)) {
						throw new DocuWorksException(string.Format("使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}
			public bool IsDefined() {
				return (Enum.IsDefined(typeof(XDW_TOGGLE), mValue)) ? true : false;
			}
			public bool IsDefined(XDW_TOGGLE value) {
				return (Enum.IsDefined(typeof(XDW_TOGGLE), value)) ? true : false;
			}
			public bool IsDefined(XDW_TOGGLE_JA value) {
				return (Enum.IsDefined(typeof(XDW_TOGGLE), (XDW_TOGGLE)value)) ? true : false;
			}
			public bool IsDefined(int value) {
				return (Enum.IsDefined(typeof(XDW_TOGGLE), value)) ? true : false;
			}
			/// <summary>
			/// Besides exact enum names, this also accepts any text that the on/off patterns match,
			/// mirroring what the En and Ja setters accept.
			/// </summary>
			public bool IsDefined(string value) {
				if (Enum.IsDefined(typeof(XDW_TOGGLE), value) || Enum.IsDefined(typeof(XDW_TOGGLE_JA), value)) {
					return true;
				} else {
					if (reOnEn.IsMatch(value)
					 || reOnJa.IsMatch(value)
					 || reOffEn.IsMatch(value)
					 || reOffJa.IsMatch(value)) {
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Enum.HasFlag is true when every bit of the argument is set in Value, so a zero
			/// argument matches any value.
			/// </summary>
			public bool HasFlag(XDW_TOGGLE value) {
				return Value.HasFlag(value);
			}
			public bool HasFlag(XDW_TOGGLE_JA value) {
				return Value.HasFlag((XDW_TOGGLE)value);
			}
			public bool HasFlag(int value) {
				return Value.HasFlag((XDW_TOGGLE)value);
			}
			/// <summary>
			/// The string is parsed by a temporary PropertyToggle. Text that cannot be parsed
			/// yields false instead of throwing.
			/// </summary>
			public bool HasFlag(string value) {
				try {
					return Value.HasFlag(new PropertyToggle(value).Value);
				} catch {
				}
				return false;
			}
		}
		/// <summary>
		/// Holds an inherit setting as an XDW_TOGGLE, where ON means the value is inherited and OFF
		/// means it is not.
		/// </summary>
		public class PropertyInherit { // XDW_INHERIT_ON/XDW_INHERIT_OFF
			private XDW_TOGGLE mValue;

			public PropertyInherit() {
				// The parameterless constructor starts as inherited, whereas PropertyToggle starts
				// OFF.
				mValue = XDW_TOGGLE.ON;
			}
			public PropertyInherit(XDW_TOGGLE value) {
				mValue = value;
			}
			public PropertyInherit(string value) {
				Any = value;
			}
			public PropertyInherit(Object value) {
				Any = value;
			}

			public XDW_TOGGLE Value {
				get {
					return mValue;
				}
				set {
					mValue = value;
				}
			}
			public string En {
				get {
					// The getter returns only these two phrases, and both of them round-trip
					// through the setter.
					return (mValue == XDW_TOGGLE.ON) ? "inherit" : "not inherit";
				}
				set {
					if (String.IsNullOrWhiteSpace(value))
						return;
					switch (value.ToLower()) {
					case "false":
					case "0":
						mValue = XDW_TOGGLE.OFF;
						break;
					case "true":
					case "1":
						mValue = XDW_TOGGLE.ON;
						break;
					default:
						// "not inherit" must be tested before "inherit", which is a substring of
						// it; likewise "not specify" comes before "specify". The matches are
						// case-sensitive.
						if (0 <= value.IndexOf("not inherit")) {
							mValue = XDW_TOGGLE.OFF;
							break;
						}
						if (0 <= value.IndexOf("inherit")) {
							mValue = XDW_TOGGLE.ON;
							break;
						}
						// Specifying a value of its own means not inheriting: "not specify" maps
						// to ON and "specify" maps to OFF.
						if (0 <= value.IndexOf("not specify")) {
							mValue = XDW_TOGGLE.ON;
							break;
						}
						if (0 <= value.IndexOf("specify")) {
							mValue = XDW_TOGGLE.OFF;
							break;
						}
						throw new DocuWorksException("継承に使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}
			public string Ja {
				get {
					return (mValue == XDW_TOGGLE.ON) ? "継承する" : "継承しない";
				}
				set {
					if (String.IsNullOrWhiteSpace(value))
						return;
					// Exact "true", "false", "1" and "0" are checked first, and then substrings
					// are checked in the order below.
					switch (value.ToLower()) {
					case "false":
					case "0":
						mValue = XDW_TOGGLE.OFF;
						break;
					case "true":
					case "1":
						mValue = XDW_TOGGLE.ON;
						break;
					default:
						// Full phrases are tested first, and then the bare words: "継承" alone means
						// ON, "指定" alone means OFF, then "する" means ON and "しない" means OFF.
						if (0 <= value.IndexOf("継承する")) {
							mValue = XDW_TOGGLE.ON;
							break;
						}
						if (0 <= value.IndexOf("継承しない")) {
							mValue = XDW_TOGGLE.OFF;
							break;
						}
						if (0 <= value.IndexOf("指定する")) {
							mValue = XDW_TOGGLE.OFF;
							break;
						}
						if (0 <= value.IndexOf("指定しない")) {
							mValue = XDW_TOGGLE.ON;
							break;
						}
						if (0 <= value.IndexOf("継承")) {
							mValue = XDW_TOGGLE.ON;
							break;
						}
						if (0 <= value.IndexOf("指定")) {
							mValue = XDW_TOGGLE.OFF;
							break;
						}
						if (0 <= value.IndexOf("する")) {
							mValue = XDW_TOGGLE.ON;
							break;
						}
						if (0 <= value.IndexOf("しない")) {
							mValue = XDW_TOGGLE.OFF;
							break;
						}
						throw new DocuWorksException("継承に使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}
			public Object Any {
				get {
					return Ja;
				}
				set {
					if (value == null)
						return;
					try {
						{
							string s = value as string;
							if (s != null) {
								try {
									Ja = s;
								} catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
									En = s;
								}
							} else if (value is int) {
								int i = (int)value;
								// The int is cast without normalization, so any number, defined or
								// not, is stored as it is.
								mValue = (XDW_TOGGLE)i;
							} else if (value is XDW_TOGGLE) {
								XDW_TOGGLE enumValue = (XDW_TOGGLE)value;
								mValue = enumValue;
							} else if (value is XDW_TOGGLE_JA) {
								XDW_TOGGLE_JA enumValue = (XDW_TOGGLE_JA)value;
								mValue = (XDW_TOGGLE)enumValue;
							} else {
								PropertyInherit ph = value as PropertyInherit;
								if (ph != null) {
									mValue = ph.Value;
								} else {
									throw new Exception();
								}
							}
						}
					} catch (Exception ex) when (!(ex is DocuWorksException)) {
						throw new DocuWorksException(string.Format("継承に使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}
			public bool IsDefined() {
				return (Enum.IsDefined(typeof(XDW_TOGGLE), mValue)) ? true : false;
			}
			public bool IsDefined(XDW_TOGGLE value) {
				return (Enum.IsDefined(typeof(XDW_TOGGLE), value)) ? true : false;
			}
			public bool IsDefined(XDW_TOGGLE_JA value) {
				return (Enum.IsDefined(typeof(XDW_TOGGLE), (XDW_TOGGLE)value)) ? true : false;
			}
			public bool IsDefined(int value) {
				return (Enum.IsDefined(typeof(XDW_TOGGLE), value)) ? true : false;
			}
			public bool IsDefined(string value) {
				// Unlike PropertyToggle, only exact enum names count here; phrases that the
				// setters accept, such as "継承する", return false.
				return Enum.IsDefined(typeof(XDW_TOGGLE), value) || Enum.IsDefined(typeof(XDW_TOGGLE_JA), value);
			}

			public bool HasFlag(XDW_TOGGLE value) {
				return Value.HasFlag(value);
			}
			public bool HasFlag(XDW_TOGGLE_JA value) {
				return Value.HasFlag((XDW_TOGGLE)value);
			}
			public bool HasFlag(int value) {
				return Value.HasFlag((XDW_TOGGLE)value);
			}
			public bool HasFlag(string value) {
				try {
					return Value.HasFlag(new PropertyInherit(value).Value);
				} catch {
				}
				return false;
			}
		}
		/// <summary>
		/// Holds an XDW_PGT page type, parsed only from exact enum names; there is no pattern
		/// fallback.
		/// </summary>
		public class PropertyPageType { // XDW_PGT
			private XDW_PGT mValue;

			public PropertyPageType() {
				// The parameterless constructor starts at XDW_PGT.NULL.
				mValue = XDW_PGT.NULL;
			}
			public PropertyPageType(XDW_PGT value) {
				mValue = value;
			}
			public PropertyPageType(string value) {
				Any = value;
			}
			public PropertyPageType(Object value) {
				Any = value;
			}

			public XDW_PGT Value {
				get {
					return mValue;
				}
				set {
					mValue = value;
				}
			}
			public string En {
				get {
					return mValue.ToString();
				}
				set {
					// There is no blank check here. Null or empty text makes Enum.Parse throw, and
					// that becomes a DocuWorksException, whereas the toggle classes ignore blank
					// input.
					try {
						mValue = (XDW_PGT)Enum.Parse(typeof(XDW_PGT), value);
					} catch {
						throw new DocuWorksException("ページタイプに使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}
			public string Ja {
				get {
					return ((XDW_PGT_JA)mValue).ToString();
				}
				set {
					try {
						// Parses a Japanese member name and casts it by number to XDW_PGT, which
						// relies on both enums sharing values.
						mValue = (XDW_PGT)Enum.Parse(typeof(XDW_PGT_JA), value);
					} catch {
						throw new DocuWorksException("ページタイプに使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}
			public Object Any {
				get {
					return Ja;
				}
				set {
					if (value == null)
						return;
					try {
						{
							string s = value as string;
							if (s != null) {
								try {
									Ja = s;
								} catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
									En = s;
								}
							} else if (value is int) {
								int i = (int)value;
								// The int is cast directly, so IsDefined() is the way to detect
								// numbers that have no member.
								mValue = (XDW_PGT)i;
							} else if (value is XDW_PGT) {
								XDW_PGT enumValue = (XDW_PGT)value;
								mValue = enumValue;
							} else if (value is XDW_PGT_JA) {
								XDW_PGT_JA enumValue = (XDW_PGT_JA)value;
								mValue = (XDW_PGT)enumValue;
							} else {
								PropertyPageType ppt = value as PropertyPageType;
								if (ppt != null) {
									mValue = ppt.Value;
								} else {
									throw new Exception();
								}
							}
						}
					} catch (Exception ex) when (!(ex is DocuWorksException)) {
						throw new DocuWorksException(string.Format("ページタイプに使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}
			public bool IsDefined() {
				return (Enum.IsDefined(typeof(XDW_PGT), mValue)) ? true : false;
			}
			public bool IsDefined(XDW_PGT value) {
				return (Enum.IsDefined(typeof(XDW_PGT), value)) ? true : false;
			}
			public bool IsDefined(XDW_PGT_JA value) {
				return (Enum.IsDefined(typeof(XDW_PGT), (XDW_PGT)value)) ? true : false;
			}
			public bool IsDefined(int value) {
				return (Enum.IsDefined(typeof(XDW_PGT), value)) ? true : false;
			}
			public bool IsDefined(string value) {
				return Enum.IsDefined(typeof(XDW_PGT), value) || Enum.IsDefined(typeof(XDW_PGT_JA), value);
			}

			public bool HasFlag(XDW_PGT value) {
				return Value.HasFlag(value);
			}
			public bool HasFlag(XDW_PGT_JA value) {
				return Value.HasFlag((XDW_PGT)value);
			}
			public bool HasFlag(int value) {
				return Value.HasFlag((XDW_PGT)value);
			}
			public bool HasFlag(string value) {
				try {
					return Value.HasFlag(new PropertyPageType(value).Value);
				} catch {
				}
				return false;
			}
		}
		/// <summary>
		/// Holds an XDW_OPEN mode, using the same exact-name parsing as PropertyPageType.
		/// </summary>
		public class PropertyOpen { // XDW_OPEN
			private XDW_OPEN mValue;

			public PropertyOpen() {
				// The parameterless constructor starts in READONLY mode.
				mValue = XDW_OPEN.READONLY;
			}
			public PropertyOpen(XDW_OPEN value) {
				mValue = value;
			}
			public PropertyOpen(string value) {
				Any = value;
			}
			public PropertyOpen(Object value) {
				Any = value;
			}

			public XDW_OPEN Value {
				get {
					return mValue;
				}
				set {
					mValue = value;
				}
			}
			public string En {
				get {
					return mValue.ToString();
				}
				set {
					try {
						// Enum.Parse is case-sensitive here, and any failure, including null,
						// becomes a DocuWorksException.
						mValue = (XDW_OPEN)Enum.Parse(typeof(XDW_OPEN), value);
					} catch {
						throw new DocuWorksException("オープンモードに使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}
			public string Ja {
				get {
					return ((XDW_OPEN_JA)mValue).ToString();
				}
				set {
					try {
						// Japanese names are parsed and cast by value to XDW_OPEN.
						mValue = (XDW_OPEN)Enum.Parse(typeof(XDW_OPEN_JA), value);
					} catch {
						throw new DocuWorksException("オープンモードに使用できない値が指定されています。指定された値 [" + value + "]");
					}
				}
			}
			public Object Any {
				get {
					return Ja;
				}
				set {
					if (value == null)
						return;
					try {
						{
							string s = value as string;
							if (s != null) {
								try {
									Ja = s;
								} catch (DocuWorksException ex) when (ex.ErrorNo == -1) {
									En = s;
								}
							} else if (value is int) {
								int i = (int)value;
								// The int is stored without a range check, so an undefined mode
								// number is kept as it is.
								mValue = (XDW_OPEN)i;
							} else if (value is XDW_OPEN) {
								XDW_OPEN enumValue = (XDW_OPEN)value;
								mValue = enumValue;
							} else if (value is XDW_OPEN_JA) {
								XDW_OPEN_JA enumValue = (XDW_OPEN_JA)value;
								mValue = (XDW_OPEN)enumValue;
							} else {
								PropertyOpen po = value as PropertyOpen;
								if (po != null) {
									mValue = po.Value;
								} else {
									throw new Exception();
								}
							}
						}
					} catch (Exception ex) when (!(ex is DocuWorksException)) {
						throw new DocuWorksException(string.Format("オープンモードに使用できない値が指定されています。指定された値 [{0}]", value));
					}
				}
			}
			public bool IsDefined() {
				return (Enum.IsDefined(typeof(XDW_OPEN), mValue)) ? true : false;
			}
			public bool IsDefined(XDW_OPEN value) {
				return (Enum.IsDefined(typeof(XDW_OPEN), value)) ? true : false;
			}
			public bool IsDefined(XDW_OPEN_JA value) {
				return (Enum.IsDefined(typeof(XDW_OPEN), (XDW_OPEN)value)) ? true : false;
			}
			public bool IsDefined(int value) {
				return (Enum.IsDefined(typeof(XDW_OPEN), value)) ? true : false;
			}
			public bool IsDefined(string value) {
				return Enum.IsDefined(typeof(XDW_OPEN), value) || Enum.IsDefined(typeof(XDW_OPEN_JA), value);
			}

			public bool HasFlag(XDW_OPEN value) {
				return Value.HasFlag(value);
			}
			public bool HasFlag(XDW_OPEN_JA value) {
				return Value.HasFlag((XDW_OPEN)value);
			}
			public bool HasFlag(int value) {
				return Value.HasFlag((XDW_OPEN)value);
			}
			public bool HasFlag(string value) {
				try {
					// Parsing goes through a temporary PropertyOpen, and unparseable text gives
					// false.
					return Value.HasFlag(new PropertyOpen(value).Value);
				} catch {
				}
				return false;
			}
		}
		public partial class PropertyAuthMode { // XDW_AUTH
			private XDW_AUTH mValue;

			/// <summary>
			/// The parameterless constructor starts at XDW_AUTH.NONE.
			/// </summary>
			public PropertyAuthMode() {
				mValue = XDW_AUTH.NONE;
			}
		}
	}
}
