
/*
 * Contract for editor controls holding a tag property's value and tracking whether it is default.
 */
namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    public  interface ITagValueEditControl
    {
        object TagValue { get; set; }
        Quaretix.InShop.LayoutModule.TagProperties TagProperty { get; set; }

        bool IsDefault { get; } 
        void SetDefault();
    }
}
