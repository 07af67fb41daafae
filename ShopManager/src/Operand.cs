/*
 * Wraps raw expression values, usually token text, and gives typed views of them: DigitOperand
 * reads them as numbers and BoolOperand as booleans. Each typed view parses its text lazily,
 * caches the result, and drops the cache through resetValue when Value is set. Arithmetic,
 * comparison and logical operations never change their operands; each returns a new operand
 * holding a raw double or bool, which later reads return directly. Both subclasses re-declare
 * IConvertible, so conversions made through the interface reach their own members rather than the
 * base ones.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
	//----------------------------------------------------------------
	// classes of operands
	//----------------------------------------------------------------
	public class Operand:IConvertible{
		/// <summary>
		/// Holds the raw value, either token text or a double or bool produced by an operation;
		/// subclasses read it directly to skip parsing.
		/// </summary>
		protected object _operandValue;

		/// <summary>
		/// The object is stored as given, with no parsing; a null value makes ToString and
		/// StringValue throw NullReferenceException.
		/// </summary>
		public Operand(object strToken) {
			_operandValue=strToken;
		}

		/// <summary>
		/// The private setter clears the cached parsed values through resetValue; writing
		/// _operandValue directly would leave a stale cache.
		/// </summary>
		public virtual object Value {
			get {return _operandValue;}
            private set {
                _operandValue = value;
				resetValue();
            }
		}

		public override string ToString() {
			return _operandValue.ToString();
		}
		/// <summary>
		/// Strings are returned as they are, and any other value goes through ToString, so a double
		/// 2.5 gives its current-culture text.
		/// </summary>
		public string StringValue {
			get {
				if (this.Value is String) return (String)this.Value;
				else return this.Value.ToString();
			}
		}

        /// <summary>
        /// Subclasses override this to drop their parsed caches; the base class has nothing cached.
        /// </summary>
        protected virtual void resetValue() {}

		#region IConvertible Members

		/// <summary>
		/// GetTypeCode and ToType throw, so Convert.ChangeType on an operand fails.
		/// </summary>
		public TypeCode GetTypeCode() {
			throw new Exception("The method or operation is not implemented.");
		}

		public bool ToBoolean(IFormatProvider provider) {
			// Each conversion below ignores the provider argument and calls Convert on the raw
			// Value, so strings are parsed with the current culture and text that does not parse
			// throws FormatException.
			return Convert.ToBoolean(this.Value);
		}

		public byte ToByte(IFormatProvider provider) {
			return Convert.ToByte(this.Value);
		}

		public char ToChar(IFormatProvider provider) {
			return Convert.ToChar(this.Value);
		}

		public DateTime ToDateTime(IFormatProvider provider) {
			return Convert.ToDateTime(this.Value);
		}

		public Decimal ToDecimal(IFormatProvider provider) {
			return Convert.ToDecimal(this.Value);
		}

		public double ToDouble(IFormatProvider provider) {
			return (double)Convert.ToDouble(this.Value);
		}

		public short ToInt16(IFormatProvider provider) {
			return Convert.ToInt16(this.Value);
		}

		public int ToInt32(IFormatProvider provider) {
			return Convert.ToInt32(this.Value);
		}

		public long ToInt64(IFormatProvider provider) {
			return Convert.ToInt64(this.Value);
		}

		public sbyte ToSByte(IFormatProvider provider) {
			return Convert.ToSByte(this.Value);
		}

		public float ToSingle(IFormatProvider provider) {
			return (float)Convert.ToSingle(this.Value);
		}

		public string ToString(IFormatProvider provider) {
			return this.Value.ToString();
		}

		public object ToType(Type conversionType, IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public UInt16 ToUInt16(IFormatProvider provider) {
			return Convert.ToUInt16(this.Value);
		}

		public UInt32 ToUInt32(IFormatProvider provider) {
			return Convert.ToUInt32(this.Value);
		}

		public UInt64 ToUInt64(IFormatProvider provider) {
			return Convert.ToUInt64(this.Value);
		}

		#endregion
		
		/// <summary>
		/// Digit and bool operands keep their value; only text-based operands are cleared.
		/// </summary>
		internal void Empty()
		{
			// The test uses the runtime type, so subclasses other than these two are also cleared,
			// and the Value setter runs their resetValue.
			if(!(this is DigitOperand) && !(this is BoolOperand))
				Value = String.Empty;
		}
	}

	//----------------------------------------------------------------
	public class DigitOperand : Operand, IConvertible
	{
		/// <summary>
		/// Holds the parsed number, with null meaning not yet parsed; resetValue sets it back to
		/// null.
		/// </summary>
		private double? _doubleValue=null;
	
		//----------------
		public DigitOperand(object strToken):base(strToken){
		}

		public override string ToString() {
			return this._operandValue.ToString();
		}
		/// <summary>
		/// The parsed number is cached until Value is set. When the text does not parse with the
		/// current culture, '.' is swapped for ',' and parsing is tried again. Example: "2.5" in a
		/// culture using ',' as the decimal separator becomes "2,5". Text that cannot be parsed
		/// gives 0.
		/// </summary>
		public double DoubleValue{
			get { 
				// Raw doubles, such as results of Plus, skip parsing and are never cached.
				if (this._operandValue is double)
					return (double)this._operandValue;
				else {
					if (this._doubleValue.HasValue)
						return this._doubleValue.Value;
					else {
						// A null value returns 0 without caching, so every read checks again.
						if (this.Value == null)
							return 0;
						else {
							double val;
							string strVal = this.Value.ToString();
							// TryParse without a culture uses the current culture and sets val to
							// 0 on failure; the retry runs only for non-empty text, so an empty
							// string caches 0.
							if (!double.TryParse(strVal, out val)
							 && !String.IsNullOrEmpty(strVal)) {
								if (strVal.Contains("."))
									strVal = strVal.Replace('.', ',');
								double.TryParse(strVal, out val);
							}
							// A failed parse still caches 0, so unparseable text is not parsed
							// again on later reads.
							this._doubleValue = val;
							return this._doubleValue.Value;
						}
					}
				}
			}
		}
		//----------------
		public Operand Plus(Operand rs){
			// Only DigitOperand arguments are accepted. Example: "2" plus "3.5" reads 2 and 3.5
			// through DoubleValue and returns a DigitOperand holding the double 5.5.
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.Plus : rs");
			DigitOperand ren=rs as DigitOperand ;

			return new DigitOperand(this.DoubleValue+ren.DoubleValue);
		}
		//----------------
		public Operand Minus(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.Minus : rs");

			// Minus reads the right side through OperandProvider.ConvertToType, while the other
			// operations use DoubleValue.
			return new DigitOperand(this.DoubleValue-((double)OperandProvider.ConvertToType(rs.Value,typeof( double))));
		}
		//----------------
		public Operand Multiply(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.Multiply : rs");

			DigitOperand ren=rs as DigitOperand ;
			return new DigitOperand(this.DoubleValue*ren.DoubleValue);
		}
		//----------------
		public Operand Divide(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.Divide : rs");

			DigitOperand ren=rs as DigitOperand ;
			// This is double division, so dividing by zero gives Infinity or NaN and no exception
			// is thrown.
			return new DigitOperand(this.DoubleValue/ren.DoubleValue);
		}
		//----------------
		public Operand Modulo(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.Modulo : rs");

			DigitOperand ren=rs as DigitOperand ;
			// Double remainder keeps the sign of the left side: 7 % 3 gives 1, -7 % 3 gives -1,
			// and a zero right side gives NaN.
			return new DigitOperand(this.DoubleValue%ren.DoubleValue);
		}

		//----------------
		public Object EqualTo(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.== : rs");

			DigitOperand ren=rs as DigitOperand ;
			// Exact double equality is used, so 0.1+0.2 compared with 0.3 is false, and NaN never
			// equals anything, itself included.
			return new BoolOperand(this.DoubleValue==ren.DoubleValue);
		}
		//----------------
		public Object NotEqualTo(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.!= : rs");

			DigitOperand ren=rs as DigitOperand ;
			// This negates ==, so two NaN values count as not equal.
			return new BoolOperand(!(this.DoubleValue==ren.DoubleValue));
		}
		//----------------
		public Object LessThan(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.< : rs");

			DigitOperand ren=rs as DigitOperand ;
			// Every ordering comparison with NaN on either side gives false.
			return new BoolOperand(this.DoubleValue<ren.DoubleValue);
		}
		//----------------
		public Object LessThanOrEqualTo(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.<= : rs");

			DigitOperand ren=rs as DigitOperand ;
			return new BoolOperand(this.DoubleValue<=ren.DoubleValue);
		}
		//----------------
		public Object GreaterThan(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.> : rs");

			DigitOperand ren=rs as DigitOperand ;
			return new BoolOperand(this.DoubleValue>ren.DoubleValue);
		}
		//----------------
		public Object GreaterThanOrEqualTo(Operand rs){
			if(!(rs is DigitOperand)) throw new Exception("Argument invalid in DigitOperand.>= : rs");
			DigitOperand ren=rs as DigitOperand ;
			return new BoolOperand(this.DoubleValue>=ren.DoubleValue);
		}

        /// <summary>
        /// Clears the parsed number first, then lets the base class clear its own state.
        /// </summary>
        protected override void resetValue() {
            _doubleValue = null;
			base.resetValue ();
        }
		#region IConvertible Members

		TypeCode IConvertible.GetTypeCode() {
			throw new Exception("The method or operation is not implemented.");
		}

		bool IConvertible.ToBoolean(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		byte IConvertible.ToByte(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		char IConvertible.ToChar(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		Decimal IConvertible.ToDecimal(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		double IConvertible.ToDouble(IFormatProvider provider) {
			// Goes through DoubleValue, so the decimal separator retry and the cache apply here.
			return this.DoubleValue;
		}

		short IConvertible.ToInt16(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		int IConvertible.ToInt32(IFormatProvider provider) {
			// Converts the raw Value, not DoubleValue: the text "2.5" throws FormatException,
			// while the double 2.5 rounds to even and gives 2.
			return Convert.ToInt32(this.Value);
		}

		long IConvertible.ToInt64(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		float IConvertible.ToSingle(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		string IConvertible.ToString(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		object IConvertible.ToType(Type conversionType, IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		UInt16 IConvertible.ToUInt16(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		UInt32 IConvertible.ToUInt32(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		UInt64 IConvertible.ToUInt64(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion

		//----------------
		public static DigitOperand ZeroOperand =new DigitOperand (0);
		/// <summary>
		/// Shared instances. Operations here return new objects and do not change these, and Empty
		/// skips digit operands.
		/// </summary>
		public static DigitOperand OneOperand =new DigitOperand (1);
	}

	//----------------------------------------------------------------
	public class BoolOperand : Operand, IConvertible 
	{
		/// <summary>
		/// Holds the parsed boolean, with null meaning not yet parsed; resetValue sets it back to
		/// null.
		/// </summary>
		private bool? _boolValue;

		public BoolOperand(object strToken):base(strToken){
		}
		//----------------
		public override string ToString() {
			return this.Value.ToString();
		}
		//----------------

		public bool BoolValue{
			get { 
				// Raw bools, such as results of AND or comparisons, skip parsing and are never
				// cached.
				if (this._operandValue is bool)
					return (bool)this._operandValue;
				else {
					if (this._boolValue.HasValue)
						return this._boolValue.Value;
					else {
						// Null or empty text is cached as false.
						if (Value == null || Value.ToString () == String.Empty)
							_boolValue = false;
						else {
							string s = Value.ToString ();
							bool b;
							// TryParse accepts only "true" or "false", in any case and with
							// surrounding whitespace; anything else, such as "1" or "yes", leaves
							// b false, and that false is cached.
							bool.TryParse (s, out b);
							this._boolValue = b;
						}
						return this._boolValue.Value;
					}
				}
			}
		}

        /// <summary>
        /// Unlike DigitOperand, this does not call the base resetValue.
        /// </summary>
        protected override void resetValue() {
            _boolValue = null;
        }

		//----------------
		public Operand AND(Operand rs){
			if(!(rs is BoolOperand)) throw new Exception("Argument invalid in BoolOperand.&& : rs");

			BoolOperand ren=rs as BoolOperand ;
			// && skips the right side's BoolValue when the left is false, so that operand's cache
			// stays unfilled.
			bool b= this.BoolValue && ren.BoolValue;
			return new BoolOperand(b);
		}
		//----------------
		public Operand OR(Operand rs){
			if(!(rs is BoolOperand)) throw new Exception("Argument invalid in BoolOperand.|| : rs");

			BoolOperand ren=rs as BoolOperand ;
			// || skips the right side when the left is true; the result is always a new operand.
			bool b=this.BoolValue ||ren.BoolValue ;
			return new BoolOperand(b);
		}
		//----------------
		public Operand EqualTo(Operand rs){
			if(!(rs is BoolOperand)) throw new Exception("Argument invalid in BoolOperand.== : rs");

			BoolOperand lo=this ;
			BoolOperand ro=rs as BoolOperand ;
			// Compares the parsed values, so the texts "TRUE" and "true" are equal.
			bool b=lo.BoolValue.Equals(ro.BoolValue) ;
			BoolOperand res=new BoolOperand(b);

			return res;
		}
		//----------------
		#region IConvertible Members

		public TypeCode GetTypeCode() {
			// These public members hide the base versions of the same name and are the ones
			// IConvertible uses for a BoolOperand. Only ToBoolean and ToString return a value.
			throw new Exception("The method or operation is not implemented.");
		}

		public bool ToBoolean(IFormatProvider provider) {
			return this.BoolValue;
		}

		public byte ToByte(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public char ToChar(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public DateTime ToDateTime(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public Decimal ToDecimal(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public double ToDouble(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public short ToInt16(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public int ToInt32(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public long ToInt64(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public sbyte ToSByte(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public float ToSingle(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public string ToString(IFormatProvider provider) {
			// Returns the raw stored text unchanged, so "TRUE" stays "TRUE" rather than becoming
			// "True".
			if (this._operandValue != null)
				return this._operandValue.ToString();
			else
				return null;
		}

		public object ToType(Type conversionType, IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public UInt16 ToUInt16(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public UInt32 ToUInt32(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}

		public UInt64 ToUInt64(IFormatProvider provider) {
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion
		//----------------
		public static BoolOperand TrueOperand =new BoolOperand(true);
		/// <summary>
		/// Shared instances; the logical operations return new objects and never change these.
		/// </summary>
		public static BoolOperand FalseOperand =new BoolOperand(false);
	}
}
