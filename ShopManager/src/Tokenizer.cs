using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.ShopManager
{
	//----------------------------------------------------------------
	public class Token{
		private string _tokenValue;

		public Token(string strValue) {
			_tokenValue=strValue;
		}

		public string Value {
			get {return _tokenValue;}
		}
	}
	//----------------------------------------------------------------
	public class Tokenizer:IEnumerable
	{
		private string  				_expression;
		private ArrayList	 			_tokensArray;

		public Tokenizer(string strExpression, Regex regex) {
			_expression=strExpression;

			string lowExpr = _expression.TrimStart();
			// This constructor checks the URL prefix ignoring case after trimming the start, while
			// the other constructor trims both ends and lowercases. In both, the untrimmed
			// expression is stored as the single token.
			if(lowExpr.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
			|| lowExpr.StartsWith("www.", StringComparison.OrdinalIgnoreCase)) {
				_tokensArray = new ArrayList();
				_tokensArray.Add(_expression);
			} else 
				_tokensArray= (regex!=null ? TokenizeByRegex(_expression,regex) : TokenizeByStringSplit(_expression));
		}

		public Tokenizer(string strExpression) {
			_expression=strExpression;
			if(_expression.Trim().ToLower().StartsWith("http://") || _expression.Trim().ToLower().StartsWith("www.")) {
				_tokensArray = new ArrayList();
				_tokensArray.Add(_expression);
			} else 
				_tokensArray= TokenizeByStringSplit(_expression);
		}

		public Token GetToken(int index) {
			if(index >= _tokensArray.Count || index < 0)
				return null;
			else 
				return new Token((string)_tokensArray[index]);
		}

		public IEnumerator GetEnumerator() {
			return new TokenEnumerator(this._tokensArray);
		}

		private ArrayList TokenizeByRegex(string _expression, Regex regex) {
			// Regex.Split keeps a delimiter only if the pattern captures it in a group, and it
			// yields empty strings between adjacent matches.
			string[] split=regex.Split(_expression);
			return new ArrayList( split);
		}

		private ArrayList TokenizeByStringSplit(string strSplit) {
			// The two-character operators come before "=", "<" and ">". For example, "a<=b" is
			// split first into "a", "<=", "b", and the later "=" pass leaves the "<=" token whole.
			string[]	delem=new string[]{" " ,":" ,"(" ,")" , "," , "+" , "-" , "*" ,  "/" ,  "%" , "<>", "<=", ">=", "=", "<"  ,">" , "!" , "&&", "||"};
			ArrayList	arrSplit=new ArrayList();
			arrSplit.Add(strSplit);

			string[] arr=new string[1];
			string[] arrTokens;
			ArrayList arrTmp=new ArrayList();
			foreach(string delim in delem){
				arr[0]=delim;
				arrTmp.Clear();
				foreach(string strSplit1 in arrSplit){
					// A piece that is itself a delimiter is kept whole. Other pieces can leave
					// empty strings: "a (b" becomes "a", " ", "(b" and then "", "(", "b".
					arrTokens=(Array.IndexOf(delem, strSplit1)>=0 ? new string[]{strSplit1} : strSplit1.Split(arr, StringSplitOptions.None));
					if(arrTokens.Length>1){
						for(int j=0;j<arrTokens.Length;j++){
							arrTmp.Add(arrTokens[j]);
							if(j<arrTokens.Length-1){ 
								// The delimiter is put back between each pair of adjacent pieces,
								// so no characters of the input are lost.
								arrTmp.Add(delim.ToString());
							}
						}
					} else  {
						arrTmp.Add(strSplit1);
					}
				}
				// Each pass works on the output of the previous one, so earlier pieces, except
				// delimiter tokens, are split again by later delimiters.
				arrSplit.Clear();
				arrSplit.AddRange(arrTmp);
			}
			return arrSplit;
		}
	}

	//----------------------------------------------------------------
	public class TokenEnumerator: IEnumerator{
		private Token	_token;
		private int		_index;
		private ArrayList		_tokensArray;

		public TokenEnumerator(ArrayList tokensArray){
			_tokensArray=tokensArray;
			// Reset only rewinds the index; Current keeps the last token until the next MoveNext.
			this.Reset();
		}
		//--------------
		public object Current {
			get {return _token;}
		}

		public bool MoveNext() {
			if(_index>=_tokensArray.Count)
				return false;  
			else { 
				// Reads from the ArrayList the Tokenizer passed in, wrapping each stored string in
				// a new Token.
				_token=new Token((string)_tokensArray[_index] );
				_index++;
				return true;
			}
		}

		public void Reset() {
			_index=0;
		}
	}

}
