/*
 * Types used when the evaluate tag's markup is parsed. ExpressionContent marks the expression
 * child, whose text EvaluateTagProvider keeps, and EvaluateControlBuilder maps inner tag names to
 * types.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Quaretix.InShop.Modules 
{
    public class ExpressionContent : Literal
    {
    }

    public class EvContainer : Control, INamingContainer
    {
    }

    public class EvaluateControlBuilder : ControlBuilder
    {
        public override Type GetChildControlType(string tagName, System.Collections.IDictionary attributes)
        {
            // Names are matched without regard to case, so Expression and EXPRESSION both give
            // ExpressionContent. Any tag other than these three stops parsing with an exception.
            if (String.Compare(tagName.ToLower(), "expression", true) == 0)
                return typeof(ExpressionContent);
            else if (String.Compare(tagName.ToLower(), "successtemplate", true) == 0)
                return typeof(ITemplate);
            else
                if (String.Compare(tagName.ToLower(), "alternativetemplate", true) == 0)
                return typeof(ITemplate);
            else
                throw new Exception("Tag <Test> může obsahovat pouze tagy <Condition>, <SuccessTemplate> a <AlternateTemplate>!");
        }
    }
}
