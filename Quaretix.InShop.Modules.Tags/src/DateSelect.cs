/*
 * Renders a date picker as three HTML select lists (day, month, year) plus two hidden inputs, and
 * reads the chosen date back on postback. OnPreRender registers the shared script from getScript
 * once per page. Render writes the lists with the current DatePicked preselected and usually adds
 * an inline call to setdays. In the browser, setdays trims or extends the day list to the month's
 * length and copies the choice into the hidden inputs: one formatted by DateMode and one as
 * day.month.year. LoadPostData reads both hidden inputs by UniqueID and parses the second one into
 * DatePicked.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Web.UI.WebControls;
using Quaretix.InShop;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:DateSelect runat=server></{0}:DateSelect>")]
    [DefaultProperty("Text")]
    public class DateSelect : WebControl, IPostBackDataHandler
    {
        /// <summary>
        /// The default year range runs from two years before today's year to two years after it,
        /// fixed when the control is built. Render lists every year from BeginYear to EndYear
        /// inclusive, so if BeginYear is larger than EndYear no year option is written.
        /// </summary>
        private int _BeginYear = DateTime.Today.Year - 2;
        private int _EndYear = DateTime.Today.Year + 2;
        /// <summary>
        /// Passed to setdays as datemode: 1 gives MM/DD/YYYY, 2 gives DD/MM/YYYY, 3 gives YYYYMMDD
        /// and 4 gives the browser's GMT string of the date.
        /// </summary>
        private int _DateMode = 3; //toString == yyyymmdd
        /// <summary>
        /// Value 2 renders the day list before the month list; any other value puts month first.
        /// The year list always comes last.
        /// </summary>
        private int _DisplayMode = 2;
        /// <summary>
        /// Render overwrites these three from _DatePicked before building the options. A value of 0
        /// matches no option, so nothing is preselected.
        /// </summary>
        private int _SelMonth = DateTime.Today.Month;
        private int _SelDay = DateTime.Today.Day;
        private int _SelYear = DateTime.Today.Year;
        /// <summary>
        /// DateTime.MinValue marks "no date": LoadPostData sets it when the posted dd.mm.yyyy field
        /// is empty, and Render then zeroes the selection.
        /// </summary>
        private DateTime _DatePicked = DateTime.Today;
        /// <summary>
        /// Raw value of the hidden input named UniqueID, formatted in the browser according to
        /// DateMode. It stays null until LoadPostData runs.
        /// </summary>
        private string _DatePickedToString;
        /// <summary>
        /// Raw value of the hidden input UniqueID + "_string", written by setdays as dd.mm.yyyy,
        /// for example "05.03.2024".
        /// </summary>
        private string _SelDateConvert;

        [
        DefaultValue(""),
        Category("Returned Values"),
        Bindable(true),
        Description("Vraci vybrane datum jako retezec")
        ]
        public string DatePickedToString
        {
            // Read-only; its value comes only from LoadPostData, so it holds the browser-formatted
            // string of the last postback.
            get
            {
                return _DatePickedToString;
            }
        }

        /// <summary>
        /// Reads the two hidden inputs by the names Render gave them rather than by postDataKey. An
        /// empty or missing "_string" value maps to DateTime.MinValue. Otherwise the value is
        /// parsed with DateTime.Parse under the current culture, and only the date part is kept.
        /// Returns false, so the framework never calls RaisePostDataChangedEvent.
        /// </summary>
        public bool LoadPostData(string postDataKey, NameValueCollection values)
        {
            _DatePickedToString = values[this.UniqueID.ToString()];
            _SelDateConvert = values[this.UniqueID.ToString() + "_string"];
            // For example, "05.03.2024" is read as 5 March 2024 under a day-first culture; a text
            // that DateTime.Parse rejects throws here.
            _DatePicked = string.IsNullOrEmpty(_SelDateConvert) ? DateTime.MinValue : DateTime.Parse(_SelDateConvert).Date;
            return false;
        }

        /// <summary>
        /// Left empty: LoadPostData always returns false, so this is not reached through the
        /// postback cycle.
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
        }

        [
        DefaultValue(""),
        Category("Returned Values"),
        Bindable(true),
        Description("Nastavi / vrati vybrane datum (datetime)")
        ]
        public DateTime DatePicked
        {
            // Setting this before rendering chooses which day, month and year are preselected;
            // DateTime.MinValue preselects none.
            set
            {
                _DatePicked = value;
            }
            get
            {
                return _DatePicked;
            }
        }

        [
        DefaultValue(""),
        Category("Returned Values"),
        Bindable(false),
        Description("Vrati vybrany mesic (int)")
        ]
        public int Month
        {
            // Derived from _DatePicked, so with no date (DateTime.MinValue) this returns 1 rather
            // than 0.
            get
            {
                return _DatePicked.Month;
            }
        }

        [
        DefaultValue(""),
        Category("Returned Values"),
        Bindable(false),
        Description("Vrati vybrany den (int)")
        ]
        public int Day
        {
            // Like Month, this returns 1 when no date is set.
            get
            {
                return _DatePicked.Day;
            }
        }

        [
        DefaultValue(""),
        Category("Returned Values"),
        Bindable(false),
        Description("Vrati vybrany rok (int)")
        ]
        public int Year
        {
            // Returns 1 when no date is set, which is not a year the lists normally offer.
            get
            {
                return _DatePicked.Year;
            }
        }

        [
        DefaultValue(""),
        Category("Settings"),
        Bindable(true),
        Description("Pocatecni zobrazovany rok")
        ]
        public int BeginYear
        {
            get
            {
                return _BeginYear;
            }
            set
            {
                _BeginYear = value;
            }
        }

        [
        DefaultValue(""),
        Category("Settings"),
        Bindable(true),
        Description("Konecny zobrazovany rok")
        ]
        public int EndYear
        {
            get
            {
                return _EndYear;
            }
            set
            {
                _EndYear = value;
            }
        }

        [
        DefaultValue(""),
        Category("Settings"),
        Bindable(true),
        Description("Nastavi / vrati format vybraneho data (DatePickedToString)- (MM/DD/YYYY || DD/MM/YYYY || YYYYMMDD)")
        ]
        public int DateMode
        {
            // Only the four values handled in setdays produce a formatted string; the value is
            // written unchecked into the script call.
            get
            {
                return _DateMode;
            }

            set
            {
                _DateMode = value;
            }
        }

        [
        DefaultValue(""),
        Category("Settings"),
        Bindable(true),
        Description("Nastavi / vrati format zobrazovaneho data na strance (MM/DD/YYYY || DD/MM/YYYY)")
        ]
        public int DisplayMode
        {
            // Compared only against 2 in Render.
            get
            {
                return _DisplayMode;
            }
            set
            {
                _DisplayMode = value;
            }
        }

        /// <summary>
        /// Default rendering has no empty "---" options and does write id attributes, which setdays
        /// relies on to find the lists.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            Render(output, false, true);
        }

        /// <summary>
        /// allowEmpty adds a "---" option with an empty value at the top of each list. useIDs
        /// writes id attributes matching the field names.
        /// </summary>
        public void Render(HtmlTextWriter output, bool allowEmpty, bool useIDs)
        {
            // sMarker prefixes every field name. The main hidden input takes it unchanged, so its
            // name matches the key LoadPostData reads.
            string sMarker = UniqueID.ToString();
            string orgMarker = sMarker;
            string skrs;
            // Colons in UniqueID become '$' here, and setdays turns any colons into '$' before
            // looking up elements.
            string CustomAttrib = " onChange=\"setdays('" + orgMarker.Replace(':', '$') + "'," + _DateMode.ToString() + ", this)\"";
            string OnLoadScript = string.Empty;
            // The inline setdays call fills the hidden inputs from the preselected options as soon
            // as the page loads. It is skipped only when empty choices are allowed and no date is
            // set, because each list then shows "---" and there is nothing to copy.
            if (allowEmpty == false || _DatePicked > DateTime.MinValue)
                OnLoadScript = "<script language=javascript>setdays('" + orgMarker + "'," + _DateMode.ToString() + ")</script>";
            string srs = "";
            string atrstyle = "";
            string styleval = "";
            // Each Style entry is copied as "key: value; " into a wrapper div; the div is written
            // only if Style had entries.
            int icnt = Style.Count;
            foreach (string key in Style.Keys)
            {
                styleval = Style[key].ToString();
                atrstyle = atrstyle + key + ": " + styleval + "; ";
            }
            StringBuilder s = new StringBuilder();

            if (atrstyle != "")
            {
                s.Append("<div style=\"" + atrstyle + "\">");
            }
            string fc = "";
            // Color.Name of an unnamed color is its ARGB hex, for example "ff336699". Substring(2,
            // 6) drops the alpha byte to give "#336699". Named and system colors keep their names.
            if (!ForeColor.IsEmpty)
            {
                fc = ForeColor.Name;
                if (fc != "")
                {
                    if (!ForeColor.IsNamedColor && !ForeColor.IsSystemColor)
                    {
                        fc = "#" + fc.Substring(2, 6);
                    }
                }
            }
            string bc = "";
            if (!BackColor.IsEmpty)
            {
                bc = BackColor.Name;
                if (bc != "")
                {
                    if (!BackColor.IsNamedColor && !BackColor.IsSystemColor)
                    {
                        bc = "#" + bc.Substring(2, 6);
                    }
                }
            }
            // Font, color, decoration and CssClass settings are merged into one style attribute
            // plus a class attribute. This srs string is then applied to all three select lists.
            string fn = Font.Name;
            string fs = Font.Size.ToString();
            string cs = CssClass;
            bool fi = Font.Italic;
            bool fb = Font.Bold;
            bool fu = Font.Underline;
            bool fo = Font.Overline;
            bool fsk = Font.Strikeout;
            string fdeco = "";
            if (fu || fo || fsk)
            {
                fdeco = "TEXT-DECORATION: ";
                if (fu) { fdeco = fdeco + "underline "; }
                if (fo) { fdeco = fdeco + "overline "; }
                if (fsk) { fdeco = fdeco + "strikeout "; }
                fdeco = fdeco + ";";
            }
            if (cs != "")
            {
                cs = " class=\"" + cs + "\"";
            }
            // srs always opens a style attribute, so style="" is written even when no font or
            // color is set.
            srs = " style=\"";
            if (fn != "")
            {
                srs = srs + "FONT-FAMILY: " + fn + ";";
            }
            if (fs != "")
            {
                srs = srs + "FONT-SIZE: " + fs + ";";
            }
            if (fi)
            {
                srs = srs + "FONT-STYLE: italic;";
            }
            if (fb)
            {
                srs = srs + "FONT-WEIGHT: bold;";
            }
            if (fc != "")
            {
                srs = srs + "COLOR: " + fc + ";";
            }
            if (bc != "")
            {
                srs = srs + "BACKGROUND-COLOR: " + bc + ";";
            }
            if (fdeco != "")
            {
                srs = srs + fdeco;
            }
            srs = srs + "\"" + cs;
            // A real date preselects its three parts. MinValue sets all three to 0, which matches
            // no option.
            if (_DatePicked != DateTime.MinValue)
            {
                _SelMonth = _DatePicked.Month;
                _SelDay = _DatePicked.Day;
                _SelYear = _DatePicked.Year;
            }
            else
            {
                _SelMonth = 0;
                _SelDay = 0;
                _SelYear = 0;
            }
            // lmax_day ends as the last day of the picked month, found by stepping forward from
            // the picked date until the month changes. For example, from 10 Feb 2024 it steps
            // through 29 Feb and stops on 1 Mar, giving 29. With no date _SelMonth is 0 while
            // datt.Month is 1, so the loop never runs and 31 days are listed.
            DateTime datt = _DatePicked.Date;
            int lmax_day = 31;
            while (_SelMonth == datt.Month)
            {
                lmax_day = datt.Day;
                datt = datt.AddDays(1);
            }
            StringBuilder sbm = new StringBuilder();
            StringBuilder sbd = new StringBuilder();
            string id_month = string.Empty;
            string id_day = string.Empty;
            string id_year = string.Empty;
            string id_main = string.Empty;
            string id_string = string.Empty;
            // setdays looks the lists and hidden inputs up by id; the name attributes alone serve
            // the postback.
            if (useIDs)
            {
                id_day = " id=\"" + sMarker + "_day\"";
                id_month = " id=\"" + sMarker + "_month\"";
                id_year = " id=\"" + sMarker + "_year\"";
                id_main = " id=\"" + sMarker + "\"";
                id_string = " id=\"" + sMarker + "_string\"";
            }
            sbm.Append("\r\n<select name=\"" + sMarker + "_month\"" + id_month + CustomAttrib + srs + ">\r\n");
            // The "---" option sits at index 0. setdays detects it by its empty value and shifts
            // day indexes by one.
            if (allowEmpty)
                sbm.Append("<option value=\"\">---</option>\r\n");
            skrs = CheckSelected(1, _SelMonth);
            sbm.Append("<option value=1" + skrs + ">1</option>\r\n");
            skrs = CheckSelected(2, _SelMonth);
            sbm.Append("<option value=2" + skrs + ">2</option>\r\n");
            skrs = CheckSelected(3, _SelMonth);
            sbm.Append("<option value=3" + skrs + ">3</option>\r\n");
            skrs = CheckSelected(4, _SelMonth);
            sbm.Append("<option value=4" + skrs + ">4</option>\r\n");
            skrs = CheckSelected(5, _SelMonth);
            sbm.Append("<option value=5" + skrs + ">5</option>\r\n");
            skrs = CheckSelected(6, _SelMonth);
            sbm.Append("<option value=6" + skrs + ">6</option>\r\n");
            skrs = CheckSelected(7, _SelMonth);
            sbm.Append("<option value=7" + skrs + ">7</option>\r\n");
            skrs = CheckSelected(8, _SelMonth);
            sbm.Append("<option value=8" + skrs + ">8</option>\r\n");
            skrs = CheckSelected(9, _SelMonth);
            sbm.Append("<option value=9" + skrs + ">9</option>\r\n");
            skrs = CheckSelected(10, _SelMonth);
            sbm.Append("<option value=10" + skrs + ">10</option>\r\n");
            skrs = CheckSelected(11, _SelMonth);
            sbm.Append("<option value=11" + skrs + ">11</option>\r\n");
            skrs = CheckSelected(12, _SelMonth);
            sbm.Append("<option value=12" + skrs + ">12</option>\r\n");
            sbm.Append("</select>\r\n");
            sbd.Append("\r\n<select name=\"" + sMarker + "_day\"" + id_day + CustomAttrib + srs + ">\r\n");
            if (allowEmpty)
                sbd.Append("<option value=\"\">---</option>\r\n");
            // Day options carry unpadded values and zero-padded text; for example day 5 has value
            // 5 and is shown as "05".
            int lp = 1;
            while (lp < lmax_day + 1)
            {
                string sd = lp.ToString();
                if (sd.Length == 1)
                {
                    sd = "0" + sd;
                }
                skrs = CheckSelected(lp, _SelDay);
                sbd.Append("<option value=" + lp.ToString() + skrs + ">" + sd + "</option>\r\n");
                lp = lp + 1;
            }
            sbd.Append("</select>\r\n");
            // The layout order depends on DisplayMode; field names do not change, so posting works
            // in either order.
            if (_DisplayMode == 2)
            {
                s.Append(sbd);
                s.Append(sbm);
            }
            else
            {
                s.Append(sbm);
                s.Append(sbd);
            }
            s.Append("\r\n<select name=\"" + sMarker + "_year\"" + id_year + CustomAttrib + srs + ">\r\n");
            if (allowEmpty)
                s.Append("<option value=\"\">---</option>\r\n");
            // Years are listed in ascending order. A picked year outside BeginYear..EndYear leaves
            // no year selected.
            lp = _BeginYear;
            while (lp <= _EndYear)
            {
                string sd = lp.ToString();
                skrs = CheckSelected(lp, _SelYear);
                s.Append("<option value=" + lp.ToString() + skrs + ">" + lp.ToString() + "</option>\r\n");
                lp = lp + 1;
            }
            s.Append("</select>\r\n");
            // Both hidden inputs are written empty; setdays fills them in the browser, and
            // LoadPostData reads them back by these names.
            s.Append("\r\n<input type=hidden name=\"" + sMarker + "\"" + id_main + ">\r\n");
            s.Append("\r\n<input type=hidden name=\"" + sMarker + "_string\"" + id_string + ">\r\n");
            if (atrstyle != "")
            {
                s.Append("</div>");
            }
            // The inline script comes after the lists, so they exist in the document when setdays
            // runs.
            s.Append(OnLoadScript);
            output.Write(s.ToString());
        }

        /// <summary>
        /// Returns the HTML SELECTED attribute when the option value equals the current part, and
        /// an empty string otherwise.
        /// </summary>
        private string CheckSelected(int current_selection, int compair_selection)
        {
            if (current_selection == compair_selection)
            {
                return " SELECTED";
            }
            else
                return "";
        }

        protected override void OnPreRender(EventArgs e)
        {
            RegisterScript(this.Page);

        }

        /// <summary>
        /// RegisterClientScriptBlock keys on this type plus "date_picker", so several DateSelect
        /// controls on a page emit the script once. false is passed because the block already
        /// carries its own SCRIPT tags.
        /// </summary>
        public void RegisterScript(System.Web.UI.Page page)
        {
            string scriptBlock = getScript();
            page.ClientScript.RegisterClientScriptBlock(this.GetType(), "date_picker", scriptBlock, false);
        }

        /// <summary>
        /// Static, so the same script text can be obtained without a control instance.
        /// </summary>
        public static string getScript()
        {
            StringBuilder scriptBlock = new StringBuilder();
            scriptBlock.Append("\r\n<SCRIPT LANGUAGE=javascript>\r\n");

            // Counts the days of a month in the browser. It starts from the first of the month
            // (the month argument is 1–12, turned 0-based) plus a fixed offset. It then adds one
            // day (86400000 ms) at a time, counting up from 28 until the month changes, and caps
            // the result at 31.
            scriptBlock.Append("function daysinmonth(lnMonth,lnYear) {\r\n");
            scriptBlock.Append("var dt1, cmn1, cmn2, dtt, lflag, dycnt, lmn;\r\n");
            scriptBlock.Append("lmn = lnMonth-1;\r\n");
            scriptBlock.Append("dt1 = new Date(lnYear,lmn,1);\r\n");
            scriptBlock.Append("cmn1 = dt1.getMonth();\r\n");
            scriptBlock.Append("dtt=dt1.getTime()+2332800000;\r\n");
            scriptBlock.Append("lflag = true;\r\n");
            scriptBlock.Append("dycnt=28;\r\n");
            scriptBlock.Append("while (lflag) {\r\n");
            scriptBlock.Append("   dtt = dtt + 86400000;\r\n");
            scriptBlock.Append("   dt1.setTime(dtt);\r\n");
            scriptBlock.Append("   cmn2 = dt1.getMonth();\r\n");
            scriptBlock.Append("   if (cmn1!=cmn2) {\r\n");
            scriptBlock.Append("      lflag = false; }\r\n");
            scriptBlock.Append("   else {dycnt = dycnt + 1}}\r\n");
            scriptBlock.Append("if (dycnt > 31) {dycnt = 31}\r\n");
            scriptBlock.Append("return dycnt;\r\n");
            scriptBlock.Append("}\r\n");

            scriptBlock.Append("\r\n");

            // Both setdays definitions share one name. In JavaScript the later one replaces the
            // earlier, so every call reaches the three-argument version; when the load-time call
            // omits sender, it is undefined and compares equal to null.
            scriptBlock.Append("function setdays(sobjname, datemode){\r\n");
            scriptBlock.Append("  setdays(sobjname, datemode, this);\r\n");
            scriptBlock.Append("};\r\n");

            scriptBlock.Append("\r\n");

            scriptBlock.Append("function setdays(sobjname, datemode, sender){\r\n");
            scriptBlock.Append("  sobjname = sobjname.split(\":\").join(\"$\");\r\n");
            scriptBlock.Append("  var dobj = document.getElementById(sobjname + \"_day\");\r\n");
            scriptBlock.Append("  var mobj = document.getElementById(sobjname + \"_month\");\r\n");
            scriptBlock.Append("  var yobj = document.getElementById(sobjname + \"_year\");\r\n");
            scriptBlock.Append("  var hobj = document.getElementById(sobjname);\r\n");
            scriptBlock.Append("  var hobjconv = document.getElementById(sobjname + \"_string\");\r\n");
            scriptBlock.Append("  var monthdays = daysinmonth(mobj.options[mobj.selectedIndex].value,yobj.options[yobj.selectedIndex].value);\r\n");
            // Only a change made by the user reaches this branch; the load-time call goes straight
            // to resizing and writing the hidden inputs.
            scriptBlock.Append("  if (sender != null){\r\n");
            scriptBlock.Append("    var curValue = sender.options[sender.selectedIndex].value;\r\n");
            scriptBlock.Append("    if (curValue != null && curValue != ''){\r\n");
            scriptBlock.Append("      //if some value is empty, set default\r\n");
            scriptBlock.Append("      if (dobj.options[dobj.selectedIndex].value == null || dobj.options[dobj.selectedIndex].value == ''){\r\n");
            // Index 1 is the first real option after "---". An empty part can only be chosen when
            // the lists were rendered with allowEmpty.
            scriptBlock.Append("          dobj.selectedIndex = 1;}\r\n");
            scriptBlock.Append("      if (mobj.options[mobj.selectedIndex].value == null || mobj.options[mobj.selectedIndex].value == ''){\r\n");
            scriptBlock.Append("          mobj.selectedIndex = 1;}\r\n");
            scriptBlock.Append("      if (yobj.options[yobj.selectedIndex].value == null || yobj.options[yobj.selectedIndex].value == ''){\r\n");
            scriptBlock.Append("          //set current year\r\n");
            scriptBlock.Append("          var curyear = new Date().getFullYear().toString();\r\n");
            scriptBlock.Append("          for(var i = 1; i<yobj.options.length; i++){\r\n");
            scriptBlock.Append("              if (yobj.options[i].value == curyear){\r\n");
            scriptBlock.Append("                  yobj.selectedIndex = i;\r\n");
            scriptBlock.Append("                  break;\r\n");
            scriptBlock.Append("              }\r\n");
            scriptBlock.Append("          }\r\n");
            // If the current year is not in the list, the first real year is used instead.
            scriptBlock.Append("          if (yobj.selectedIndex == 0)\r\n");
            scriptBlock.Append("              yobj.selectedIndex = 1;\r\n");
            scriptBlock.Append("      }\r\n");
            scriptBlock.Append("    }else{\r\n");
            // Picking "---" in any list clears all three lists and both hidden inputs, so the
            // postback yields DateTime.MinValue.
            scriptBlock.Append("      //current combo is set to empty, so empty all combos\r\n");
            scriptBlock.Append("      dobj.selectedIndex = 0;\r\n");
            scriptBlock.Append("      mobj.selectedIndex = 0;\r\n");
            scriptBlock.Append("      yobj.selectedIndex = 0;\r\n");
            scriptBlock.Append("      hobj.value = '';\r\n");
            scriptBlock.Append("      hobjconv.value = '';\r\n");
            scriptBlock.Append("      return;\r\n");
            scriptBlock.Append("    }\r\n");
            scriptBlock.Append("  }\r\n");
            // dempty is 1 when a "---" option occupies index 0, so selectdays counts only real
            // days.
            scriptBlock.Append("  var dempty = (dobj.length > 0 && dobj.options[0].value == '') ? 1 : 0;\r\n");
            scriptBlock.Append("  var selectdays = dobj.length - dempty;\r\n");
            scriptBlock.Append("  var curdy = dobj.options[dobj.selectedIndex].value;\r\n");
            scriptBlock.Append("  if (curdy.length==1) {curdy = \"0\"+curdy};\r\n");
            scriptBlock.Append("  var curmn = mobj.options[mobj.selectedIndex].value;\r\n");
            scriptBlock.Append("  if (curmn.length==1) {curmn = \"0\"+curmn};\r\n");
            scriptBlock.Append("  var curyr = yobj.options[yobj.selectedIndex].value;\r\n");
            // For example, switching from March (31 options) to April: selectdays 31 > monthdays
            // 30, so option 31 is removed. Switching on to May adds it back. Added options show
            // unpadded text, unlike the zero-padded server-rendered ones.
            scriptBlock.Append("  if (selectdays > monthdays) {\r\n");
            scriptBlock.Append("    for (var dlp=selectdays; dlp > monthdays; dlp--) {\r\n");
            scriptBlock.Append("       dobj.options[dlp-1+dempty] = null }}\r\n");
            scriptBlock.Append("  else if (monthdays > selectdays) {\r\n");
            scriptBlock.Append("    for (var dlp=selectdays; dlp < monthdays; dlp++) {\r\n");
            scriptBlock.Append("       dobj.options[dlp+dempty] = new Option(dlp+1,dlp+1); }}\r\n");
            // If the chosen day no longer exists, the last day is selected instead; for example,
            // 31 April becomes 30.
            scriptBlock.Append("  if (curdy > monthdays) {\r\n");
            scriptBlock.Append("    dobj.options[monthdays-1+dempty].selected = true;\r\n");
            scriptBlock.Append("    curdy = monthdays; }\r\n");
            // curdateconv is always day.month.year with two-digit day and month; for example, day
            // 5 of March 2024 gives "05.03.2024". This is the value the server parses.
            scriptBlock.Append("  var curdateconv = curdy+\".\"+curmn+\".\"+curyr;\r\n");
            scriptBlock.Append("  if (datemode==1) {\r\n");
            scriptBlock.Append("    var curdate = curmn+\"/\"+curdy+\"/\"+curyr }\r\n");
            scriptBlock.Append("  else if (datemode==2) {\r\n");
            scriptBlock.Append("    var curdate = curdy+\"/\"+curmn+\"/\"+curyr }\r\n");
            scriptBlock.Append("  else if (datemode==3) {\r\n");
            scriptBlock.Append("    var curdate = curyr+curmn+curdy }\r\n");
            scriptBlock.Append("  else if (datemode==4) {\r\n");
            scriptBlock.Append("    var cdate = new Date(curyr,curmn-1,curdy);\r\n");
            scriptBlock.Append("    var curdate = cdate.toGMTString(); }\r\n");
            // hobj receives the DateMode format and feeds DatePickedToString; hobjconv feeds
            // DatePicked.
            scriptBlock.Append("  hobj.value = curdate;\r\n");
            scriptBlock.Append("  hobjconv.value = curdateconv;\r\n");
            scriptBlock.Append("}\r\n");

            scriptBlock.Append("</SCRIPT>\r\n");
            scriptBlock.Append("\r\n");
            return scriptBlock.ToString();
        }
    }

}
