namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Vysledek ImageProcessor.CreateThumbnailFromURL: 0 nahled vytvoren, 1 adresu lze ulozit bez nahledu
	/// (po souhlasu uzivatele), 2 nelze ulozit nic.
	/// </summary>
	public enum UrlImageRequestResult
	{
		success = 0,
		urlForm = 1,
		urlError = 2
	}
}
