/*
 * Turns operator tokens into operator objects and evaluates them on operands. Every Eval overload
 * returns null unless a subclass overrides it. MonadicOperator applies the sign tokens "_" and "#"
 * to a digit operand. BinaryOperator chooses a branch by the exact runtime type of its left
 * operand and converts the right operand to match. OperatorProvider recognises operator tokens,
 * builds the matching subclass, and ranks two operators by their index in one list.
 */
using System;

namespace Quaretix.InShop.ShopManager
{
	public class Operator{
		/// <summary>
		/// Holds the raw operator token, usually a string; StringValue and ToString both read it.
		/// </summary>
		protected object	_operatorValue;

		public Operator(object strOperator){
			_operatorValue=strOperator;
		}

		public object Value{
			get { return _operatorValue; }
			set { _operatorValue=value; }
		}

		public override string ToString(){
			// Throws when the value is null, whereas StringValue returns null in that case.
			return _operatorValue.ToString();
		}

		/// <summary>
		/// Each subclass overrides only the arity it uses: MonadicOperator takes one operand,
		/// BinaryOperator two, and ShopOperator none.
		/// </summary>
		public virtual object Eval(){return null;}
		public virtual object Eval(object operand){return null;}
		public virtual object Eval(object op1, object op2){return null;}

		public string StringValue{
			get {
				if(_operatorValue!=null){
					if(_operatorValue is string)
						return (string)_operatorValue;
					else return _operatorValue.ToString();
				}
				else return null;
			}
		}

	}

	//----------------------------------------------------------------
	public class MonadicOperator : Operator
	{
		public MonadicOperator(object strOperator):base(strOperator){
		}
		
		public override string ToString(){
			return this.Value.ToString();
		}
		public override object Eval(object operand){
			// Only an exact DigitOperand matches. For example, "_" applied to a digit whose value
			// prints as 5 builds a new DigitOperand from the string "-5". Any other operand type
			// or operator gives null.
			if(operand.GetType()==typeof(DigitOperand)){
				switch(_operatorValue.ToString()){
				case "_":return new DigitOperand("-"+((DigitOperand)operand).Value.ToString());
				case "#":return new DigitOperand("+"+((DigitOperand)operand).Value.ToString());
				}
				return null;
			} else return null;
		}

	}
	//----------------------------------------------------------------
	// classes of operators
	//----------------------------------------------------------------
	public class BinaryOperator : Operator{
		public BinaryOperator(object strOperator):base(strOperator){
		}
		public override string ToString()
		{
			return Value.ToString();
		}

		public override object Eval(object leftSide, object rightSide){
			// Null sides become empty StringOperands, so the type dispatch below always has an
			// object to inspect.
			if(leftSide==null) leftSide=new StringOperand(String.Empty);
			if(rightSide==null) rightSide=new StringOperand(String.Empty);

			string strOper=StringValue;

			// done to increase performance for huge tokenizers
			if((strOper=="&&" || strOper=="||")
			&& (leftSide is BoolOperand || rightSide is BoolOperand))
			{
				BoolOperand leftBool, rightBool;
				if(leftSide is BoolOperand)
				{
					leftBool = (leftSide as BoolOperand);
					if(strOper=="&&" && !leftBool.BoolValue) { return BoolOperand.FalseOperand; }
					if(strOper=="||" && leftBool.BoolValue) { return BoolOperand.TrueOperand; }
				}
				if(rightSide is BoolOperand)
				{
					rightBool = (rightSide as BoolOperand);
					if(strOper=="&&" && !rightBool.BoolValue) { return BoolOperand.FalseOperand; }
					if(strOper=="||" && rightBool.BoolValue) { return BoolOperand.TrueOperand; }
				}
			}
			// done to check TAG NOOP operand;
			if (rightSide.GetType() == typeof(NOOPOperand))
				leftSide = new NOOPOperand(((Operand)leftSide).Value);
			
			// zvetseni na Int32.
			if (leftSide.GetType() == typeof (StringOperand)
			 && (string) ((StringOperand)leftSide).Value == String.Empty
			 && rightSide.GetType() == typeof(DigitOperand))
			{
				// An empty string next to a digit is treated as Int32.MinValue, so "" - 5 goes
				// through digit arithmetic instead of string comparison.
				leftSide = new DigitOperand(Int32.MinValue);
			}

			// The right side is rebuilt as the left side's type from its Value. An operator not
			// listed in the switch returns null.
			if(leftSide.GetType()==typeof(DigitOperand)){
				if(rightSide==null) rightSide=new DigitOperand(Int32.MinValue);

				if(rightSide.GetType()!=typeof(DigitOperand) )
					rightSide=new DigitOperand(((Operand)rightSide).Value);
				switch(strOper){
				case "+":  return ((DigitOperand)leftSide).Plus((DigitOperand)rightSide);
				case "-":  return ((DigitOperand)leftSide).Minus((DigitOperand)rightSide);
				case "*":  return ((DigitOperand)leftSide).Multiply((DigitOperand)rightSide);
				case "/":  return ((DigitOperand)leftSide).Divide((DigitOperand)rightSide);
				case "%":  return ((DigitOperand)leftSide).Modulo((DigitOperand)rightSide);
				case "=":  return ((DigitOperand)leftSide).EqualTo((DigitOperand)rightSide);
				case "<>":  return ((DigitOperand)leftSide).NotEqualTo((DigitOperand)rightSide);
				case "<":  return ((DigitOperand)leftSide).LessThan((DigitOperand)rightSide);
				case "<=":  return ((DigitOperand)leftSide).LessThanOrEqualTo((DigitOperand)rightSide);
				case ">":  return ((DigitOperand)leftSide).GreaterThan((DigitOperand)rightSide);
				case ">=":  return ((DigitOperand)leftSide).GreaterThanOrEqualTo((DigitOperand)rightSide);
				
				default: return null;}

			} else if(leftSide.GetType()==typeof(StringOperand)){
				try {
					if(rightSide==null) rightSide=new StringOperand(String.Empty);
					if(rightSide.GetType()!=typeof(StringOperand) )
						rightSide=new StringOperand(((Operand)rightSide).Value);
					
					// A right side whose text is exactly "EMPTY" (case-sensitive) is cleared in
					// place with Empty(), which changes that operand object before the comparison.
					if (String.Compare(((Operand)rightSide).Value.ToString(),"EMPTY",false)==0)
						((Operand)rightSide).Empty();

					switch(strOper){
					case "+":  return ((StringOperand)leftSide).Plus((StringOperand)rightSide);
					case "-":  return ((StringOperand)leftSide).Minus((StringOperand)rightSide);
					case "=":  return ((StringOperand)leftSide).EqualTo((StringOperand)rightSide);
					case "<>":  return ((StringOperand)leftSide).NotEqualTo((StringOperand)rightSide);
					case "<":  return ((StringOperand)leftSide).LessThan((StringOperand)rightSide);
					case "<=":  return ((StringOperand)leftSide).LessThanOrEqualTo((StringOperand)rightSide);
					case ">":  return ((StringOperand)leftSide).GreaterThan((StringOperand)rightSide);
					case ">=":  return ((StringOperand)leftSide).GreaterThanOrEqualTo((StringOperand)rightSide);

					default: return null;}

				} catch{return new StringOperand(leftSide.ToString()+_operatorValue.ToString()+rightSide.ToString());}
			} else if(leftSide.GetType()==typeof(BoolOperand)){
				if(rightSide==null) rightSide=new BoolOperand(false);
				if(rightSide.GetType() != typeof(BoolOperand) )
					rightSide=new BoolOperand(((Operand)rightSide).Value);
				switch(strOper){
				case "&&": return ((BoolOperand)leftSide).AND((BoolOperand)rightSide);
				case "||": return ((BoolOperand)leftSide).OR((BoolOperand)rightSide);
				case "=":  return ((BoolOperand)leftSide).EqualTo((BoolOperand)rightSide);
				}
				// An operator that the boolean branch does not handle yields a false BoolOperand
				// rather than null.
				return new BoolOperand(false);
			} else if(leftSide.GetType()==typeof(NullOperand)){
				try {
					if (String.Compare(((Operand)rightSide).Value.ToString(),"EMPTY",false)==0)
						((Operand)rightSide).Empty();

					switch(strOper){

					case "+":  return ((NullOperand)leftSide).Plus((Operand)rightSide);
					case "-":  return ((NullOperand)leftSide).Minus((Operand)rightSide);
					case "*":  return ((NullOperand)leftSide).Multiply((Operand)rightSide);
					case "/":  return ((NullOperand)leftSide).Divide((Operand)rightSide);
					case "%":  return ((NullOperand)leftSide).Modulo((Operand)rightSide);
					case "=":  return ((NullOperand)leftSide).EqualTo((Operand)rightSide);
					case "<>":  return ((NullOperand)leftSide).NotEqualTo((Operand)rightSide);
					case "<":  return ((NullOperand)leftSide).LessThan((Operand)rightSide);
					case "<=":  return ((NullOperand)leftSide).LessThanOrEqualTo((Operand)rightSide);
					case ">":  return ((NullOperand)leftSide).GreaterThan((Operand)rightSide);
					case ">=":  return ((NullOperand)leftSide).GreaterThanOrEqualTo((Operand)rightSide);
					
					default: return null;}

				} catch{return null;}

			} else if (leftSide.GetType() == typeof(NOOPOperand)) {
				try {
					if (String.Compare(((Operand)rightSide).Value.ToString(),"EMPTY",false)==0)
						((Operand)rightSide).Empty();

					switch(strOper){

					case "+":  return ((NOOPOperand)leftSide).Plus((Operand)rightSide);
					case "-":  return ((NOOPOperand)leftSide).Minus((Operand)rightSide);
					case "*":  return ((NOOPOperand)leftSide).Multiply((Operand)rightSide);
					case "/":  return ((NOOPOperand)leftSide).Divide((Operand)rightSide);
					case "%":  return ((NOOPOperand)leftSide).Modulo((Operand)rightSide);
					case "=":  return ((NOOPOperand)leftSide).EqualTo((Operand)rightSide);
					case "<>":  return ((NOOPOperand)leftSide).NotEqualTo((Operand)rightSide);
					case "<":  return ((NOOPOperand)leftSide).LessThan((Operand)rightSide);
					case "<=":  return ((NOOPOperand)leftSide).LessThanOrEqualTo((Operand)rightSide);
					case ">":  return ((NOOPOperand)leftSide).GreaterThan((Operand)rightSide);
					case ">=":  return ((NOOPOperand)leftSide).GreaterThanOrEqualTo((Operand)rightSide);
					case "&&":	return ((NOOPOperand)leftSide).AND((Operand)rightSide);
					case "||":	return ((NOOPOperand)leftSide).OR((Operand)rightSide);
					
					default: return null;}

				} catch{return null;}				
			}
			else throw new Exception("Unsupported operand type.");
		}
	}

	//----------------------------------------------------------------
	public class ShopOperator : Operator {
		public ShopOperator(object strOperator, Parser Parser) : base(strOperator){
			// Creating this operator sets IsShopTag on the given parser, so CreateOperator("shop",
			// p) changes p as a side effect.
			Parser.IsShopTag = true;
		}

		public override string ToString(){
			return Value.ToString();
		}

		public override object Eval() {
			return null;
		}
	}

	//----------------------------------------------------------------
	public class OperatorProvider
	{
		/// <summary>
		/// Index order is the priority order: "||" at 0 is lowest and "shop" at 19 highest. For
		/// example, IsHigherPriority("*", "+") compares 13 with 11 and returns true. "#" and "_"
		/// are not listed, so IsOperator is false for them and the priority lookup throws on them.
		/// </summary>
		private	static string[] _allOperatorsList=new string[]{"||", "&&", "|" , "^" , "&" , "=" , "<>", "<" , "<=", ">" , ">=" , "+" , "-" , "*" , "/" , "%" , "," , "(" , ")", "shop" };
		/// <summary>
		/// CreateOperator uses these characters to recognise binary operators; a token containing
		/// any one of them becomes a BinaryOperator.
		/// </summary>
		private	static char[] _signs=new char[]{ '+','-','*','/','%','(',')','=','<','>','!', '&', '|'};

		public static bool IsOperator(string strToken)
		{
			return ( Array.IndexOf(_allOperatorsList, strToken.Trim()) != -1 );
		}
		//----------------
		public static Operator CreateOperator(object objOperator, Parser Parser)
		{
			string strOper = objOperator.ToString().Trim();
			// The checks run in order: "shop", then the monadic signs, then any sign character,
			// and last the "=" fallback. For example, "," has no sign character and so becomes
			// BinaryOperator("=").
			if(strOper.CompareTo("shop") == 0)
				return new ShopOperator(strOper, Parser);
			else
			if(strOper.CompareTo("#") * strOper.CompareTo("_")==0)
				return new MonadicOperator(strOper);
			else
			if(strOper.IndexOfAny(_signs)>-1)
				return new BinaryOperator(strOper);
			else return new BinaryOperator("=");// nahrazen - pokud nenajde a nic nenajde, tak bude overlevat jako rovno
		}
		public static bool IsLowerPriority(string currOp, string prevOp){
			int currIdx, prevIdx;
			// This uses the same index lookup as the BIND version. The "<" at 7 and "<=" at 8
			// therefore rank differently, and an unlisted operator throws.
			GetCurrentAndPreviousIndex( _allOperatorsList, currOp, prevOp, out currIdx , out prevIdx );

			if(currIdx<prevIdx)
			{ 
				return true;
			} 

			return false;
		}
		//----------------
		public static bool IsHigherPriority(string currOp, string prevOp){
			int currIdx, prevIdx;
			GetCurrentAndPreviousIndex(_allOperatorsList, currOp, prevOp, out currIdx, out prevIdx );

			if(currIdx>prevIdx){ 
				return true;
			} 

			return false;
		}
		//----------------
		public static bool IsEqualPriority(string currOp, string prevOp){
			int currIdx, prevIdx;
			GetCurrentAndPreviousIndex(_allOperatorsList, currOp, prevOp, out currIdx, out prevIdx);

			if(currIdx==prevIdx){ 
				return true;
			} 

			return false;
		}
		//----
		private static void GetCurrentAndPreviousIndex(string[] _allOperatorsList, string currOp, string prevOp, out int currIdx, out int prevIdx )
		{
			currIdx=-1;
			prevIdx=-1;
			for(int i=0; i<_allOperatorsList.Length; i++)
			{
				if(_allOperatorsList[i]==currOp){
					currIdx=i;
				}
				if(_allOperatorsList[i]==prevOp){
					prevIdx=i;
				}
				if(prevIdx!=-1 && currIdx!=-1){
					break;
				}
			}
			if(currIdx==-1){
				throw new Exception("Unknown operator - "+currOp);
			}
			if(prevIdx==-1){
				throw new Exception("Unknown operator - "+prevOp);
			}
		}
		//----------------
		public static bool IsIgnoredOperator(string currParameter, string strToken){
			// Only "-" is ignored, and only when the parameter is "property"; both are compared in
			// lower case. Every other combination returns false.
			switch(currParameter.ToLower()){
			case "property": switch(strToken.ToLower()){
								 case "-": return true;
								 default: return false;
							 }
			default: return false;
			}
		}

	}
}
