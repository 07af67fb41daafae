/*
 * Holds the Czech display texts for the settings control of a Heureka module as one static array
 * of strings. Each entry is written as a bracketed key, an equals sign and the text. A key names a
 * control, sometimes followed by a property such as Text, ToolTip or LabelText, so each text is
 * matched to its control by key rather than by its position in the array. Nothing here parses or
 * looks up the entries: the class only exposes the raw table.
 */
namespace Quaretix.InShop.Designer.Languages
{
  /// <summary>
  /// Holds only data and has no methods. Entries for one control sit next to each other, for
  /// example a checkbox key followed by the same key with ToolTip appended. New texts can go
  /// anywhere in the array, because matching is by key. Adding a control's text only needs a new
  /// "[Control.Property]=text" line. Some values are plain labels, others are HTML fragments with
  /// font and paragraph tags, which suits only a control that renders markup.
  /// </summary>
  public class HeurekaTextTable {  
    /// <summary>
    /// The constructor does nothing. The table is a static field that is initialized without any
    /// instance, so the texts can be reached through the class name without creating an object.
    /// </summary>
    public HeurekaTextTable () { }
    /// <summary>
    /// A value can itself contain '=', as in the HTML attributes of the MainInfoText entry, so key
    /// and text must be split at the first '=' after ']'. Escaped \n sequences become real line
    /// breaks in the strings. The chbEnabledLang text holds a {0} composite-format placeholder that
    /// String.Format would fill from its first argument. Leading or trailing spaces, as in the
    /// chbWidgetEnabled and txWidgetCode.ToolTip values, stay part of the text unless the reader
    /// trims them. The last entry has an empty key and an empty value. Because the field is
    /// readonly, it cannot be reassigned, but individual array elements can still be replaced.
    /// </summary>
    public static readonly string[] strings = new string[]{
      "[ModuleControl.chbEnabledLang]=Heureka je v jazyce \"{0}\" povolena",
      "[ModuleControl.rbUseDefaultProfile]=Použít nastavení podle hlavního profilu",
      "[ModuleControl.rbUseLangProfile]=Použít jiné nastavení",
      "[ModuleControl.tbCertificat.Text]=Ověření spokojenosti zákazníka",
      "[ModuleControl.chbHeurekaEnabled.Text]=Využívat službu \"Ověřeno zákazníky\"",
      "[ModuleControl.chbHeurekaEnabled.ToolTip]=Povoluje napojení na službu Heureka.cz - \"Ověřeno zákazníky\".\nJe-li zaškrtnuto, bude se informace o objednávkách odesílat na službu Heureka.cz",
      "[ModuleControl.txHeurekaId.LabelText]=Identifikátor prodejny",
      "[ModuleControl.txHeurekaId.ToolTip]=ID, které přidělila vaší prodejně Heureka pro účely služby \"Ověřeno zákazníky\"",      
      "[ModuleControl.chbHeurekaOrderInfo]=Kromě emailu zákazníka odesílat také informace o názvu zakoupeného produktu pro pozdější hodnocení produktu.",
      "[ModuleControl.chbHeurekaOrderInfo.ToolTip]=Odesíláním informací o objednávce umožníte zákazníkům hodnotit nejen vaši prodejnu, ale i objednané zboží.",
      "[ModuleControl.chbHeurekaAskCustomer]=Vyžádat si souhlas zákazníka se zařazením do průzkumu",
      "[ModuleControl.chbHeurekaAskCustomer.ToolTip]=Je-li zaškrtnuto, zobrazí se ve formuláři potvrzení objednávky zaškrtávátko,\nzda zákazník souhlasí se zařazením do průzkumu a na Heuréku se informace odešle jen v případě,\nže bude zákazník souhlasit.",
      "[ModuleControl.lblQuestion]=Text otázky",
      "[ModuleControl.txQuestionForCustomer.ToolTip]=Jaký text se má zobrazit u zaškrtávátka, vyžadujícího souhlas zákazníka se zařazením do průzkumu",
      "[ModuleControl.chbWidgetEnabled]= Zobrazovat ikonu Ověřeno zákazníky na eshopu",
      "[ModuleControl.chbWidgetEnabled.ToolTip]=Pokud si přejete na prodejně zobrazovat ikonu \"Ověřeno zákazníky\", zaškrtněte a vypňte kód ikony získaný na stránkách Heureka.cz",
      "[ModuleControl.txWidgetCode.ToolTip]=Html kód pro zobrazení ikony \"Ověřeno zákazníky\" – získáte na stránkách Heureka.cz  ",
      "[ModuleControl.lblGetFromHeureka1]=povinné, získáte u Heureky",      
      "[ModuleControl.btnResetQuestion.ToolTip]=Vrátit přednastavenou hodnotu textu",
      "[ModuleControl.comboQuestionLang.ToolTip]=Upravit text otázky v jiném jazyce",
      "[ModuleControl.chbConversionEnabled]=Povolit měření konverzí",
      "[ModuleControl.txConversionKey.LabelText]=Veřejný klíč:",
      "[ModuleControl.txConversionKey.ToolTip]=Zadejte identifikátor přidělený Heurekou vaší prodejně pro účely měření konverzí",
      "[ModuleControl.lblGetFromHeureka2]=povinné, získáte u Heureky",
      "[ModuleControl.chbHeurekaCartEnabled]=Povolit Heureka Košík",
      "[ModuleControl.chbHeurekaCartEnabled.ToolTip]=Je-li povoleno, bude zákazníkům umožněno nakupovat vaše zboží přímo na stránkách Heureky.\nJe zapotřebí uzavřít smlouvu s Heurekou.",
      "[ModuleControl.txHeurekaCartKey.LabelText]=Identifikátor eshopu",
      "[ModuleControl.txHeurekaCartKey.ToolTip]=Vložte identifikátor, který přidělila Heureka vaší prodejně pro účely Heureka košíku",
      "[ModuleControl.lblGetFromHeureka3]=povinné, získáte u Heureky",
      "[ModuleControl.lblMapping]=Zvolte používané dopravy a platby a namapujte je na jim odpovídající u Heuréky",
      "[ModuleControl.tpDeliveryBinding]=Dopravy",
      "[ModuleControl.tpPayments]=Platby",
      "[ModuleControl.lblPaymentForPayU]=Platbu přes PayU zapisovat jako:",
      "[ModuleControl.comboPaymentForPayU.ToolTip]=Nastavte, kterou platbu zapsat do objednávky, bude-li placena na Heurece přes PayU",
      "[ModuleControl.pnlHeurekaStateBinding]=Stavy objednávek",
      "[ModuleControl.msgSaveChanges]=Uložit provedené změny?",
      "[ModuleControl.captionSaveChanges]=Nastavení pro Heureku",
      "[ModuleControl.MainInfoText]=<p><font color=\"CornflowerBlue\" size=\"12pt\">Modul Heureka</font> <br>zajišťuje napojení na samostatnou internetovou službu, která se zaměřuje na nezávislé hodnocení eshopů zákazníky, vytváří žebříček důvěryhodnosti a usnadňuje zákazníkům výběr zboží.</p><p>Nastavení napojení může být jen jedno nebo se může lišit podle jazyku, který si zákazník na prodejně vybere.</p>",
      "[ModuleControl.LangInfoText]=<p><font color=\"CornflowerBlue\" size=\"12pt\">Modul Heureka</font> <br>zajišťuje napojení na samostatnou internetovou službu, která se zaměřuje na nezávislé hodnocení eshopů zákazníky, vytváří žebříček důvěryhodnosti a usnadňuje zákazníkům výběr zboží.</p><p><b>Pro každý jazyk</b> můžete zvolit, zda se vůbec má napojení na Heureku používat, a zda se má použít nastavení hlavního profilu, anebo zda pro vybraný jazyk použít nastavení jiné.</p>" ,
      "[ModuleControl.infoHeurekaCertificate]=<p><font color=\"CornflowerBlue\" size=\"12pt\">Certifikace obchodu Ověřeno zákazníky</font> <br>spočívá v hodnocení eshopu zákazníkem – jakmile si zákazník objedná zboží, Quaretix inShop předá serveru <a href=\"http://www.heureka.cz\">Heureka</a> emailovou adresu zákazníka, na kterou je mu po určité době odeslán dotazník.</p><p>Hodnocení, která vám zákazníci udělují, se ostatním nakupujícím zobrazuje na serveru Heureka. Pokud relevantní počet zákazníků bude hodnotit kladně, <b>získáte certifikát</b> <i>Ověřeno zákazníky</i>, který se objeví na Heuréce, můžete jej umístit na stránky obchodu a také pro zvýraznění do katalogů obchodů.</p>",
      "[ModuleControl.infoHeurekaConversions]=<p><font color=\"CornflowerBlue\" size=\"12pt\">Služba Měření konverzí</font> <br>umožňuje sledovat statistiky na stránkách Heureky, kolik návštěvníků ze stránky Heureky nakoupí. Napojení na Měření konverzí je implementováno úplně.</p>",
      "[ModuleControl.infoHeurekaCart]=<p><font color=\"CornflowerBlue\" size=\"12pt\">Služba Heureka košík</font> <br>umožňuje zákazníkům nakupovat vaše produkty přímo ze stránek Heureky. <i><font color=\"DarkRed\">Jedná se o nadstandardní funkci InShopu, a také ze strany Heureky je její využití podmíněno uzavřením smlouvy.</font></i></p><p>Chcete-li službu <i>Heureka košík</i> využívat, je zapotřebí nastavit mapování dopravy, platby a stavů objednávek. Heureka nabídne jen typy dopravy, které jste namapovali, a převezme názvy doprav včetně popisu i cenu za dopravu, a také cenu platby. Heureka také neumožní takovou kombinaci platby a dopravy, která není povolena ani na vaší prodejně v inshopu.</p>",
      "[ModuleControl.infoHeurekaCertificate.HelpTopic]=http://sluzby.heureka.cz/napoveda/certifikat-spokojenosti/",
      "[ModuleControl.infolHeurekaConversions.HelpTopic]=http://sluzby.heureka.cz/napoveda/mereni-konverzi/",
      "[ModuleControl.infoHeurekaCart.HelpTopic]=http://sluzby.heureka.cz/napoveda/kosik-api/",
      "[ModuleControl.errHeurekaCartMappings_DelPayMissing]=Musí být povolena alespoň jedna doprava a platba",
      "[ModuleControl.errHeurekaCartMappings_DeliveryUnassigned]=Povolená doprava inShopu musí mít přiřazen typ dopravy Heureka",
      "[ModuleControl.errHeurekaCartMappings_PaymentUnassigned]=Povolená platba inShopu musí mít přiřazen typ platby Heureka",
      "[ModuleControl.errHeurekaCartMappings_StatesMissing]=Je zapotřebí namapovat stavy objednávek",
      "[]="        
    };}
}
