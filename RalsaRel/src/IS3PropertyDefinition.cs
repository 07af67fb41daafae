/*
 * Splits one encoded property definition string into the fields that are written to the selectable
 * properties CSV.
 */
using System;

namespace RalsaRel
{
    public class IS3PropertyDefinition
    {//structure for handling IS3 defintion

        public String Identifier;
        public String ViewType;
        public String Required;
        public String DefaultOn;
        public String ComboValues;
        public String SelectedValue;

        public IS3PropertyDefinition(String definition)
        {
            var separator = "&#0059";
            // The escaped form of the separator is used when present, so escaped definitions split
            // the same way as plain ones.
            if (definition.Contains("&amp;#0059")) separator = "&amp;#0059";

            //format: Identifier&#0059name&#0059ViewTypr&#0059Required&#0059error&#0059RegExp&#0059da&#0059DefaultOn&#0059ComboValues&#0059SelectedValue&#0059
            var leStr = definition.Split(new String[] { separator }, StringSplitOptions.None);

            // Fewer than ten parts throw, with the text and part count stored in Data; extra
            // parts, such as the empty one after a trailing separator, are ignored.
            if (leStr.Length < 10)
            {
                var e = new Exception("Definice parametru výrobku je nevalidní.");
                e.Data["InvalidDefinition"] = definition;
                e.Data["InvalidDefinitionCount"] = leStr.Length;

                throw e;
            }
            this.Identifier = leStr[0];
            this.ViewType = leStr[2];
            this.Required = leStr[3];
            this.DefaultOn = leStr[7];
            this.ComboValues = leStr[8];
            this.SelectedValue = leStr[9];
        }

    }
}
