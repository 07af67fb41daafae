/*
 * Holds the Czech texts of the social-networks settings page as one static array of "[key]=text"
 * strings. Nothing is computed here; the page finds each text by its key.
 */
namespace Quaretix.InShop.Designer.Languages
{
	/// <summary>
	/// Czech texts of the social-networks settings page (table "SocialNetworks"), in the same
	/// "[key]=text" form as the other tables. The page localizes its controls from the
	/// "SocialNetworks." keys and reads the help texts of its help icons by the icon's name
	/// ("&lt;name&gt;" and "&lt;name&gt;.Title") and the position names by the stored value
	/// ("cbPosition.&lt;value&gt;").
	/// </summary>
	public class SocialNetworksTextTable
	{
		/// <summary>
		/// The constructor does nothing, and an instance holds no state; all the data is in the
		/// static array.
		/// </summary>
		public SocialNetworksTextTable()
		{
		}

		/// <summary>
		/// Each help icon needs two entries, "&lt;name&gt;.Title" for its title and "&lt;name&gt;"
		/// for its text, and the name must match the icon's name character for character, so
		/// hlpShowFaceobbokProfile has to keep this spelling unless the icon is renamed with it.
		/// Position names are looked up by the stored value, so a new position value (beside down,
		/// left and right) needs its own "cbPosition.&lt;value&gt;" entry. The list ends with an
		/// entry that has neither key nor text; new entries go above it.
		/// </summary>
		public static readonly string[] strings = new string[]
		{
			"[SocialNetworks.Title]=Sociální sítě",
			"[SocialNetworks.infoPanelText]=<b>Sociální sítě</b><br>",
			"[SocialNetworks.infoPanelProfile]=Odkaz na profil obchodu na Facebooku přivede návštěvníky obchodu k vaší stránce na Facebooku.",
			"[SocialNetworks.infoPanelLike]=Tlačítka pro sdílení umožní zákazníkům doporučit zboží přátelům na sociálních sítích.",
			"[SocialNetworks.tpFacebookProfile.Text]=Facebook profil",
			"[SocialNetworks.chbShowProfile.Text]=Zobrazovat odkaz na Facebook profil",
			"[SocialNetworks.lThumbProfile.Text]=Náhled odkazu na profil",
			"[SocialNetworks.gbShowProfileSkin.Text]=Způsob zobrazení",
			"[SocialNetworks.rbWithFaces.Text]=Plugin s názvem a logem stránky včetně seznamu fanoušků",
			"[SocialNetworks.rbStandardSkin.Text]=Plugin jen s logem a názvem stránky",
			"[SocialNetworks.rbCustomSkin.Text]=Vlastní kód pro odkaz na Facebook profil",
			"[SocialNetworks.lPosition.Text]=Umístění odkazu na stránce",
			"[SocialNetworks.tbILikeBox.Text]=Sdílení na sociálních sítích",
			"[SocialNetworks.rbStandardLike.Text]=Zobrazovat standardní tlačítka",
			"[SocialNetworks.chbLikeFacebook.Text]=tlačítko Líbí se mi (Facebook)",
			"[SocialNetworks.chbLikeTweet.Text]=tlačítko Tweet (Twitter)",
			"[SocialNetworks.chbLikeGoogle.Text]=tlačítko +1 (Google+)",
			"[SocialNetworks.rbCustomLike.Text]=Použít kód systému AddThis.com nebo vlastní kód",
			"[SocialNetworks.chbShowILike.Text]=Zobrazovat tlačítka pro sdílení v sociálních sítích na detailu výrobku",
			"[SocialNetworks.cbPosition.down]=v patičce stránky",
			"[SocialNetworks.cbPosition.left]=v levém sloupci",
			"[SocialNetworks.cbPosition.right]=v pravém sloupci",
			"[SocialNetworks.hlpShowFaceobbokProfile.Title]=Odkaz na Facebook profil",
			"[SocialNetworks.hlpShowFaceobbokProfile]=Na stránkách obchodu se zobrazí odkaz na stránku obchodu na Facebooku.",
			"[SocialNetworks.hlpFacebookLink.Title]=Adresa profilu",
			"[SocialNetworks.hlpFacebookLink]=Zadejte celou adresu stránky obchodu na Facebooku, např. http://www.facebook.com/mujobchod.",
			"[SocialNetworks.hlpProfilePosition.Title]=Umístění odkazu",
			"[SocialNetworks.hlpProfilePosition]=Zvolte, kde se odkaz na profil na stránkách obchodu zobrazí.",
			"[SocialNetworks.hlpWithFaces.Title]=Plugin se seznamem fanoušků",
			"[SocialNetworks.hlpWithFaces]=Zobrazí název a logo stránky a fotografie několika fanoušků.",
			"[SocialNetworks.hlpStandardBox.Title]=Plugin s logem a názvem",
			"[SocialNetworks.hlpStandardBox]=Zobrazí jen název a logo stránky s tlačítkem Líbí se mi.",
			"[SocialNetworks.hlpCustomSkin.Title]=Vlastní kód",
			"[SocialNetworks.hlpCustomSkin]=Vložte kód odkazu, který vygeneruje Facebook nebo jiná služba.",
			"[SocialNetworks.hlpShowLikeOnDetail.Title]=Tlačítka pro sdílení",
			"[SocialNetworks.hlpShowLikeOnDetail]=Na detailu výrobku se zobrazí tlačítka, kterými zákazník výrobek sdílí na sociálních sítích.",
			"[SocialNetworks.hlpShowStandardButtons.Title]=Standardní tlačítka",
			"[SocialNetworks.hlpShowStandardButtons]=Vyberte, která tlačítka sociálních sítí se zobrazí.",
			"[SocialNetworks.hlpCustomLike.Title]=Vlastní kód tlačítek",
			"[SocialNetworks.hlpCustomLike]=Vložte kód tlačítek ze služby AddThis.com nebo jiný vlastní kód.",
			"[]="
		};
	}
}
