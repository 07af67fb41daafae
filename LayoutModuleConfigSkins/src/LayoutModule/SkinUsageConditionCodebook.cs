using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	/// <summary>
	/// Ciselnik podminek pouziti vybraneho skinu ve vybranem profilu (zalozka Podminky pouziti).
	/// </summary>
	public class SkinUsageConditionCodebook : BaseCodebook
	{
		/// <summary>
		/// Vrstva layoutu, ze ktere modul cte data.
		/// </summary>
		public Quaretix.InShop.LayoutModule.LayoutModule LayoutModule = null;

		/// <summary>
		/// Skin, jehoz podminky se zobrazuji.
		/// </summary>
		public Skin Skin = null;

		/// <summary>
		/// Profil, ve kterem podminky plati.
		/// </summary>
		public Profile Profile = null;

		public override void PrepareGUI()
		{
			base.PrepareGUI();
			this.HeaderText = Infrastructure.LanguageManager.GetString(1508);
			this.InfoPanelPosition = InfoPanelPositionEnum.RIGHT;
		}

		/// <summary>
		/// Podminky profilu omezene na vybrany skin.
		/// </summary>
		public override void PrepareData()
		{
			try
			{
				SkinUsageConditionCollection conditions = new SkinUsageConditionCollection(Infrastructure.BusinessCore, "SkinUsageConditionCollection");
				if (Skin != null && Profile != null)
				{
					SkinUsageConditionCollection all = Profile.AllSkinUsageConditions;
					for (int i = 0; i < all.Count; i++)
						if (((SkinUsageCondition)all[i]).IDSkin == Skin.PrimaryKey)
							conditions.Add((SkinUsageCondition)all[i]);
				}
				this.DataCollection = new SortedCollection(conditions);
			}
			catch (Exception exc)
			{
				ProtocolSender.Instance.LogException(exc, Infrastructure);
			}
		}

		public override String ModalWindowCaption
		{
			get { return Infrastructure != null ? Infrastructure.LanguageManager.GetString(1508) : String.Empty; }
		}
	}
}
