/*
 * A select tag built on InshopSimpleSelectProvider. During initialisation the control itself is
 * passed to SM.GetTagParams. SM.ProcessTag, keyed by this type's name, then yields rows that are
 * rendered as an empty literal, a single literal or an HtmlSelect with ID taken from Name. The
 * properties below are plain strings stored without validation.
 */
using System;

using HttpUtility = System.Web.HttpUtility;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules {
  [ToolboxData("<{0}:ParamValuesForCoupledSelect runat=server />")]
  public class ParamValuesForCoupledSelect : InshopSimpleSelectProvider {

    string _ParamID;
    string _ParamName;
    string _IDProduct;
    string _Type;

    #region Properties 
    public string ParamID {
      get { return _ParamID; }
      set { _ParamID = value;}
    }
    public string ParamName {
      get { return _ParamName; }
      set { _ParamName = value;}
    }

    public string IDProduct {
      get { return _IDProduct; }
      set { _IDProduct = value; }
    }

    public string Type {
      get { return _Type; }
      set { _Type = value; }
    }
      private string _restrictions;
      public string Restrictions
      {
          get { return _restrictions; }
          set { _restrictions = value; }
      }
    #endregion
  }
}
