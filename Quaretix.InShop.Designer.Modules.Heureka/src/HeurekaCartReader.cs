/*
 * Builds a HeurekaCartSettings from the layout module's settings. It first looks up the "Heureka"
 * tag group, then the "Heureka" tag inside it, and keeps both on a HeurekaCartReader.
 * HeurekaCartSettings.Load then reads the cart values from that tag. The reader only carries this
 * state between the lookup and the load; LoadHeurekaInfrastructure is the single step that ties
 * them together.
 */
using System.Web;
using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
    public class HeurekaCartReader
    {
        Tag _defaultheurekasetting = null;
        TagGroups _defaultheurekagroupsetting;
        UserText _profileEnabled;

        public Tag DefaultHeurekaSetting
        {
            get
            {
                return _defaultheurekasetting;
            }
            set
            {
                _defaultheurekasetting = value;
            }
        }

        public TagGroups DefaultHeurekaGroupSetting
        {
            get
            {
                return _defaultheurekagroupsetting;
            }
            set
            {
                _defaultheurekagroupsetting = value;
            }
        } 

        public UserText ProfileEnabled
        {
            get { return _profileEnabled; }
            set { _profileEnabled = value; }
        }

        public static HeurekaCartSettings LoadHeurekaInfrastructure(LayoutModule.LayoutModule layoutManager)
        {
            HeurekaCartReader ri = new HeurekaCartReader();

                ri.DefaultHeurekaGroupSetting = layoutManager.GetTagGroups("Heureka");
                // Load reads every cart value from this tag, so it must be set before
                // cartSetting.Load runs.
                ri.DefaultHeurekaSetting = ri.DefaultHeurekaGroupSetting.Tags.FindTag("Heureka");

                HeurekaCartSettings cartSetting = new HeurekaCartSettings();
                // Language 0 is passed, but the reader overload of Load takes only
                // language-independent tag values.
                cartSetting.Load(ri, 0);
                return cartSetting;
            

        }
        public HeurekaCartReader()
        {
        }
    }
}
