/*
 * Edits a product's links to other products and its two pictures, a thumbnail and a large picture.
 * The relation type comes from the selected tab. Relation edits change one of ActualItemObject's
 * coupled-product collections, then call DataChanged and ShowProductRelations to redraw
 * dgRelations. In that grid, dgRelations.Tag holds the collection being shown, and that
 * collection's Tag holds a List<int> read by grid row index. Picture edits delete the previous
 * SQLFile, create a new one from a local file or a URL, and store its name and ID on the product.
 * They then call DataChanged and ShowImagesInListBox. Name clashes are settled by
 * GetImageFileName, which asks for a new name that GetNewFileName sanitizes; each event handler
 * logs its exceptions through ProtocolSender instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.Utils;

using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.ImageViewer;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules
{
    public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
    {
        #region Private methods
        /// <summary>
        /// Resets a relations grid row to its blank look. It drops the Tag, which
        /// UpdateRelationButtons reads as "no relation in this row", clears the three text columns
        /// and puts imageList image 1 in column 0. A row with one cell or fewer only loses its Tag.
        /// </summary>
        private void clearRelationsGridRow(int row)
        {
            dgRelations.Rows[row].Tag = null;

            if (dgRelations.Rows[row].Cells.Count>1)
            {
                dgRelations.Rows[row].Cells[1].Value = null;
                dgRelations.Rows[row].Cells[2].Value = null;
                dgRelations.Rows[row].Cells[3].Value = string.Empty;
                dgRelations.Rows[row].Cells[0].Value = imageList.Images[1];

                dgRelations.Rows[row].Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgRelations.Rows[row].Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgRelations.Rows[row].Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;

                dgRelations.Rows[row].Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // Reapplies the theme striping: rows 0, 2, 4 take the even-line colour and rows 1,
                // 3, 5 the odd one, so a cleared row still matches its neighbours.
                if (row % 2 == 0)
                {
                    dgRelations.Rows[row].Cells[3].Style.BackColor =
                        dgRelations.Rows[row].Cells[2].Style.BackColor =
                            dgRelations.Rows[row].Cells[1].Style.BackColor =
                                dgRelations.Rows[row].Cells[0].Style.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
                }
                else
                {
                    dgRelations.Rows[row].Cells[3].Style.BackColor =
                        dgRelations.Rows[row].Cells[2].Style.BackColor =
                            dgRelations.Rows[row].Cells[1].Style.BackColor =
                                dgRelations.Rows[row].Cells[0].Style.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
                }
            }
        }

        /// <summary>
        /// Sets the delete, copy and move buttons from the grid selection. Only the first selected
        /// row is looked at, and any failure is logged rather than thrown.
        /// </summary>
        private void UpdateRelationButtons()
        {
            try
            {
                if (dgRelations.RowCount == 0)
                {
                    btnDeleteRelation.Enabled = false;
                    tsbBindCopyItem.Enabled = false;
                    tsbBindCopy.Enabled = false;
                }
                else
                {
                    btnDeleteRelation.Enabled = dgRelations.SelectedRows.Count > 0;
                    tsbBindCopyItem.Enabled = btnDeleteRelation.Enabled;
                    tsbBindCopy.Enabled = dgRelations.SelectedRows.Count > 0;
                }
                // Worked example with RowCount 5: Up is enabled for selected index 1 to 3, and
                // Down (index at most RowCount - 3) for index 0 to 2.
                btnUp.Enabled = dgRelations.SelectedRows.Count > 0 &&
                                dgRelations.SelectedRows[0].Index >= 1 &&
                                dgRelations.SelectedRows[0].Index < dgRelations.RowCount - 1;
                btnDown.Enabled = dgRelations.SelectedRows.Count > 0 &&
                                  dgRelations.SelectedRows[0].Index <= dgRelations.RowCount - 3;

                if (dgRelations.SelectedRows.Count > 0)
                {
                    int index = dgRelations.SelectedRows[0].Index;
                    object tag = dgRelations.Rows[index].Tag;

                    // A row without a Tag holds no relation, so the row actions are switched off
                    // again after the checks above; tsbBindCopy keeps the value set earlier.
                    if (tag == null)
                    {
                        btnUp.Enabled = false;
                        btnDown.Enabled = false;
                        btnDeleteRelation.Enabled = false;
                        tsbBindCopyItem.Enabled = false;
                    }
                }
            }
            catch(Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void dgRelations_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				UpdateRelationButtons();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void cbRelations_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				ShowProductRelations();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void btnDeleteRelation_Click(object sender, EventArgs e)
		{
			try
			{
				// The grid's Tag is the collection currently shown; when it is null there is
				// nothing to delete.
				BasicCollection actualCollection = (BasicCollection)dgRelations.Tag;
				if (actualCollection != null)
				{
					// The grid row index is not passed to Remove directly; it is looked up in the
					// List<int> stored in the collection's Tag. With no selected row,
					// SelectedRows[0] throws and the catch below logs it.
					actualCollection.Remove(((List<int>)actualCollection.Tag)[dgRelations.SelectedRows[0].Index]);
                    DataChanged();
					ShowProductRelations();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

        /// <summary>
        /// Returns the highest Ordering in the collection that matches the selected tab. It returns
        /// 0 when there is no current item, no matching collection or an empty one, and when every
        /// Ordering is 0 or below. Example: orderings 10, 30, 20 give 30.
        /// </summary>
        private short GetMaxRelationOrdering()
        {
            if (actualItem == null) return 0;
            Product cPI = ActualItemObject;

            BasicCollection actualCollection = null;
            switch (getCurrentRelationsType())
            {
                case ProductsRelationsType.BandedProducts:
                    actualCollection = cPI.BandedProducts;
                    break;
                case ProductsRelationsType.GroupedProducts:
                    actualCollection = cPI.GroupedProducts;
                    break;

                case ProductsRelationsType.RecommendedProducts:
                    actualCollection = cPI.RecommendedProducts;
                    break;

                case ProductsRelationsType.SpeciallyRecommendedProducts:
                    actualCollection = cPI.SpeciallyRecommendedProducts;
                    break;

                case ProductsRelationsType.AlternativeProducts:
                    actualCollection = cPI.AlternateProducts;
                    break;
            };

            if (actualCollection == null) return 0;

            short maxValue = 0;

            for (int i = 0; i < actualCollection.Count; i++)
            {
                // The boxed value from GetValue is unboxed straight to short, so the stored
                // Ordering must be a short or the cast throws.
                short currentValue = (short)((BaseBusinessObject)actualCollection[i]).GetValue("Ordering");
                if (currentValue > maxValue)
                    maxValue = currentValue;
            }
            return maxValue;
        }

        /// <summary>
        /// Opens the product selection codebook rooted at the level root and links each chosen
        /// product to the current one. The link uses the significance that matches the selected
        /// tab.
        /// </summary>
        private void btnAddRelation_Click(object sender, EventArgs e)
		{
			try
			{
				Level l = new Level(infrastructure.BusinessCore, infrastructure.BusinessCore.GetLevelRoot().IDLevel);
				ProductsCodebookForSelection cbProductsForSelection = new ProductsCodebookForSelection { Infrastructure = infrastructure, ModuleID = InstanceInfo.ModuleInstance.ModuleUniqueID };
				List<BaseBusinessObject> cbResult = 
                    CodebookHelper.ShowCodebookForSelection(true, (BaseCodebook)cbProductsForSelection, infrastructure, 
                        infrastructure.InterModuleMethodInvoker, new CodebookParameter("SourceLevel", l));

                // The maximum is read once before the loop, so the chosen products are numbered
                // after all existing ones. Example: a maximum of 30 and two picks give 30 +
                // TAB_OWNFILES, then 30 + 2 × TAB_OWNFILES.
                short Ordering = GetMaxRelationOrdering();
                // An empty selection leaves the product untouched and skips both DataChanged and
                // the grid refresh.
                if (cbResult.Count > 0)
				{
					for (int i = 0; i < cbResult.Count; i++)
					{
                        Quaretix.InShop.BusinessLayer.CoupledProduct.EnumCoupledSignficance prioritaOpak = getCurrentSignificance();
						try
						{
							CoupledProduct newCoupledProduct = ActualItemObject.AddNewCoupledProduct(cbResult[i] as Product, prioritaOpak);
                            // Ordering is advanced before it is assigned, so even the first new
                            // link sorts after the current maximum.
                            Ordering = (short)(Ordering + TAB_OWNFILES);
                            newCoupledProduct.Ordering = Ordering;                           
						}
						catch (ESelfBandedProduct)
						{
                            // AddNewCoupledProduct throws ESelfBandedProduct before Ordering is
                            // advanced. That pick is reported in a dialog, takes no ordering
                            // number, and the loop goes on with the remaining picks.
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2272),
                                InstanceInfo.Infrastructure.LanguageManager.GetString(2273), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}
                    DataChanged();
					ShowProductRelations();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private ProductsRelationsType getCurrentRelationsType()
		{
			// Each relation tab's Tag must hold a ProductsRelationsType. With no tab selected, the
			// recommended type is used.
			if (tcRelationTypes.SelectedTab != null)
				return (ProductsRelationsType)tcRelationTypes.SelectedTab.Tag;
			else
				return ProductsRelationsType.RecommendedProducts;
		}

        /// <summary>
        /// Maps the selected relation type to the significance passed to AddNewCoupledProduct. A
        /// type matching no case keeps the BANDED default.
        /// </summary>
        private Quaretix.InShop.BusinessLayer.CoupledProduct.EnumCoupledSignficance getCurrentSignificance()
        {
            Quaretix.InShop.BusinessLayer.CoupledProduct.EnumCoupledSignficance retVal = Quaretix.InShop.BusinessLayer.CoupledProduct.EnumCoupledSignficance.BANDED;
            switch (getCurrentRelationsType())
            {
                case ProductsRelationsType.BandedProducts:
                    retVal = Quaretix.InShop.BusinessLayer.CoupledProduct.EnumCoupledSignficance.BANDED;
                    break;

                case ProductsRelationsType.GroupedProducts:
                    retVal = Quaretix.InShop.BusinessLayer.CoupledProduct.EnumCoupledSignficance.GROUPED;
                    break;

                case ProductsRelationsType.RecommendedProducts:
                    retVal = Quaretix.InShop.BusinessLayer.CoupledProduct.EnumCoupledSignficance.RECOMMENDED;
                    break;

                case ProductsRelationsType.SpeciallyRecommendedProducts:
                    retVal = Quaretix.InShop.BusinessLayer.CoupledProduct.EnumCoupledSignficance.SPECIALLYRECOMMENDED;
                    break;

                case ProductsRelationsType.AlternativeProducts:
                    retVal = Quaretix.InShop.BusinessLayer.CoupledProduct.EnumCoupledSignficance.ALTERNATIVE;
                    break;
            };
            return retVal;
        }

		#region FileName helpers
		/// <summary>
		/// Returns the bare file name to store for a picture of the given type, or an empty string
		/// with result false if the user cancels. A name not yet used for that type is returned as
		/// is, with result true.
		/// </summary>
		private string GetImageFileName(string fileName, short imageType, out bool result)
		{
			fileName = System.IO.Path.GetFileName(fileName);
			result = true;
			if (ActualItemObject.PictureExists(fileName, imageType))
			{
				int counter = 1;
				bool cont = false;
				string newFileName = fileName;

				// Finds the first free numbered variant. Example: if "shoe.jpg" and "shoe1.jpg"
				// both exist, the loop stops at "shoe2.jpg", which becomes the suggestion.
				while (!cont)
				{
					newFileName = System.IO.Path.GetFileNameWithoutExtension(fileName) + counter.ToString() + System.IO.Path.GetExtension(fileName);
					cont = !ActualItemObject.PictureExists(newFileName, imageType);
					counter++;
				}

				string newName = newFileName;

				InputQueryForm fm = new InputQueryForm();
				try
				{
					fm.Text = infrastructure.LanguageManager.GetString(1721);
					fm.ThinPanel.Text = " " + infrastructure.LanguageManager.GetString(1722);
					fm.LabeledEdit.Text = newFileName;
					// The suggestion is also kept in Tag. GetNewFileName uses it as the fallback
					// name and as the source of the extension while the user types.
					fm.LabeledEdit.Tag = newFileName;
					fm.LabeledEdit.LabelText = infrastructure.LanguageManager.GetString(1723);
					// These handlers sanitize the typed name: TextChanged previews the result in
					// the label, and Leave writes it back into the box.
					fm.LabeledEdit.Leave += LabeledEdit_Leave;
					fm.LabeledEdit.TextChanged += LabeledEdit_TextChanged;

					if (infrastructure != null)
					{
						fm.ButtonOK.Text = infrastructure.LanguageManager.GetString(10);
						fm.ButtonCancel.Text = infrastructure.LanguageManager.GetString(13);
					}
					if (fm.ShowDialog() == DialogResult.OK)
					{
						// The entered name goes through the same check again by recursion. A name
						// that still clashes opens a new prompt with a fresh suggestion, until a
						// free name is found or the user cancels.
						return GetImageFileName(fm.LabeledEdit.Text, imageType, out result);
					}
					else
					{
						result = false;
						return string.Empty;
					}
				}
				finally
				{
					// The dialog is disposed in finally, so it is released on OK, on cancel and
					// when the recursive call throws.
					fm.Dispose();
				}
			}
			return fileName;
		}

		/// <summary>
		/// Shows, under the edit box, the name that would be stored for the current text. The
		/// sender is cast to both AVLabeledEdit and TextBox, so it must be an AVLabeledEdit that is
		/// also a TextBox, or the cast throws and is logged.
		/// </summary>
		private void LabeledEdit_TextChanged(object sender, EventArgs e)
		{
			try
			{
				((Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit)sender).LabelText
					= string.Format(
							infrastructure.LanguageManager.GetString(1724),
							GetNewFileName(((TextBox)sender).Tag.ToString(), Quaretix.Utils.DiacriticRemover.RemoveDiacritic(((TextBox)sender).Text.Trim())));
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// Replaces the typed text with its sanitized form when focus leaves the box, so the OK
		/// button returns a name GetNewFileName has already cleaned.
		/// </summary>
		private void LabeledEdit_Leave(object sender, EventArgs e)
		{
			try
			{
				((TextBox)sender).Text = GetNewFileName(((TextBox)sender).Tag.ToString(), Quaretix.Utils.DiacriticRemover.RemoveDiacritic(((TextBox)sender).Text.Trim()));
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// Keeps only ASCII letters, digits and underscores from the new name's stem, turns each
		/// other character into an underscore, and collapses runs of underscores. The extension is
		/// always taken from the old name. Example: "my photo!!.png" with old name "shoe1.jpg"
		/// becomes "my_photo__", then "my_photo_.jpg".
		/// </summary>
		private string GetNewFileName(string oldFileName, string newFileName)
		{
			string fn = System.IO.Path.GetFileNameWithoutExtension(newFileName);
			string allowedChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_";
			StringBuilder sb = new StringBuilder();
			char ch;

			foreach (char c in fn)
			{
				ch = c;
				if (allowedChars.IndexOf(ch) >= 0) sb.Append(ch);
				else sb.Append("_");
			}

			string tmpString = sb.ToString();
			// Each pass removes one underscore from the first pair found, so "a___b" takes two
			// passes to become "a_b".
			while (tmpString.IndexOf("__") > -1)
			{
				tmpString = tmpString.Remove(tmpString.IndexOf("__"), 1);
			}

			// The result is empty only when the stem itself was empty, such as ".png". In that
			// case the whole old name is returned, extension included.
			if (tmpString == string.Empty) tmpString = oldFileName;
			else tmpString+=System.IO.Path.GetExtension(oldFileName);
			return tmpString;
		}
		#endregion


		/// <summary>
		/// Replaces the product's thumbnail with a file or URL chosen in the image selector.
		/// fileName is declared outside the try so the catch can log it.
		/// </summary>
		private void btnAddThumbnail_Click(object sender, EventArgs e)
		{
			bool isURL;
			string fileName = null;
			try
			{
				ImageSelectorReturnType returnType;
				// SelectImage returns false when nothing is chosen, and then nothing changes.
				if (ImageSelector.ImageSelector.SelectImage(infrastructure, out fileName, out isURL, out returnType, false))
				{
					string newFileName = fileName;

					//kontrola - pokud bude soubor odmitnut, vypadnout
					bool cont;
					// Picture type 1 checks names against the product's thumbnails; the large
					// picture uses type 0.
					newFileName = GetImageFileName(fileName, 1, out cont);
					if (!cont) return;

					//vymazani (neukladaj se na disk - vse je ukladano na datasource - oddresarovano po produktech)
					if (ActualItemObject.IDThumbnail != string.Empty)
					{
						// The old stored file is deleted before the new one is created. The
						// product's name and ID are cleared only when the store still holds that
						// file.
						SQLFile tmpFile = sqlFileSystem.GetFileByID(ActualItemObject.IDThumbnail);
						if (tmpFile != null)
						{
							sqlFileSystem.DeleteFile(tmpFile.ID.ToString());
							ActualItemObject.Thumbnail = string.Empty;
							ActualItemObject.IDThumbnail = string.Empty;
						}
					}


					SQLFile sqlFile;
					// Local file: the full file data is stored together with a generated preview.
					// OriginalFileName comes from the name that may have been renamed, while the
					// extension and path come from the selected file.
					if (returnType == ImageSelectorReturnType.FileName)
					{
						sqlFile = sqlFileSystem.CreateFile(SQLLevels.Products, ActualItemObject.IDProduct);
						using (MemoryStream ms = new MemoryStream())
						{
							int width;
							int height;
							int length;
							// If no thumbnail can be built, the file is still stored, without a
							// preview stream.
							if (ImageProcessor.CreateThumbnailFromFile(fileName, ms, infrastructure, out width, out height, out length))
							{
								sqlFile.AssignThumbnailFromStream(ms);
							}
							ActualItemObject.Thumbnail = newFileName;
							ActualItemObject.IDThumbnail = sqlFile.ID.ToString();
							sqlFile.OriginalFileName = System.IO.Path.GetFileNameWithoutExtension(ActualItemObject.Thumbnail);
							sqlFile.OriginalExtension = System.IO.Path.GetExtension(fileName);
							sqlFile.OriginalPath = System.IO.Path.GetDirectoryName(fileName);
							sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
							sqlFile.DataAssigned = true;
							sqlFile.AssignDataFromFile(fileName);
							sqlFile.DataWidth = width;
							sqlFile.DataHeight = height;
							// ImageType 0 marks data taken from a local file; the URL branches
							// below set 1.
							sqlFile.ImageType = 0;
						}
					}
					else
					{
						using (MemoryStream ms = new MemoryStream())
						{
							bool saveURL = false;
							if (isURL)
							{
								int width;
								int height;
								int length;
								// Result 0 stores a linked entry with size, dimensions and a
								// preview. Result 1 asks whether to keep the link anyway. Result 2
								// only shows a message. Any other value stores nothing.
								int result = ImageProcessor.CreateThumbnailFromURL(fileName, ms, infrastructure, out width, out height, out length);
								if (result == 0)
								{
									sqlFile = sqlFileSystem.CreateFile(SQLLevels.Products, ActualItemObject.IDProduct);
									sqlFile.OriginalFileName = fileName;
									sqlFile.OriginalExtension = ".url";
									sqlFile.DataAssigned = true;
									sqlFile.DataWidth = width;
									sqlFile.DataHeight = height;
									sqlFile.Size = length;
									sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
									sqlFile.ImageType = 1;
									sqlFile.AssignThumbnailFromStream(ms);
									ActualItemObject.Thumbnail = sqlFile.OriginalFileName.ToString();
									ActualItemObject.IDThumbnail = sqlFile.ID.ToString();
								}
								else if (result == 1)
								{
									if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553),
										string.Format(infrastructure.LanguageManager.GetString(552), fileName), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
										saveURL = true;
								}
								else if (result == 2)
								{
									StandardHTMLDialog.Show(
										infrastructure.LanguageManager.GetString(553),
										infrastructure.LanguageManager.GetString(554), MessageBoxButtons.OK, MessageBoxIcon.Hand);
								}
							}
							else
								saveURL = true;

							// Reached for a confirmed result 1 or for a selection that is not a
							// URL. It stores a link-only entry with no preview, size or
							// dimensions.
							if (saveURL)
							{
								sqlFile = sqlFileSystem.CreateFile(SQLLevels.Products, ActualItemObject.IDProduct);
								sqlFile.OriginalFileName = fileName;
								sqlFile.OriginalExtension = ".url";
								sqlFile.DataAssigned = true;
								sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
								sqlFile.ImageType = 1;
								ActualItemObject.Thumbnail = sqlFile.OriginalFileName.ToString();
								ActualItemObject.IDThumbnail = sqlFile.ID.ToString();
							}
						}
					}

                    // Runs after every branch, including those where no new file was created.
                    DataChanged();
					ShowImagesInListBox();
				}
			}
			catch (Exception ex)
			{
				if (string.IsNullOrEmpty(fileName))
					ProtocolSender.Instance.LogException(ex, infrastructure);
				else
					ProtocolSender.Instance.LogException(ex, infrastructure, "fileName: " + fileName);
			}
		}

		/// <summary>
		/// Same flow as btnAddThumbnail_Click, applied to Picture and IDPicture with picture type
		/// 0.
		/// </summary>
		private void btnAddBigPicture_Click(object sender, EventArgs e)
		{
			try
			{
				bool isURL;
				string fileName;
				ImageSelectorReturnType returnType;
				if (ImageSelector.ImageSelector.SelectImage(infrastructure, out fileName, out isURL, out returnType, false))
				{
					string newFileName = fileName;

					//kontrola - pokud bude soubor odmitnut, vypadnout
					bool cont;
					newFileName = GetImageFileName(fileName, 0, out cont);
					if (!cont) return;

					//vymazani (neukladaj se na disk - vse je ukladano na datasource - oddresarovano po produktech)
					if (ActualItemObject.IDPicture != string.Empty)
					{
						SQLFile tmpFile = sqlFileSystem.GetFileByID(ActualItemObject.IDPicture);
						if (tmpFile != null)
						{
							sqlFileSystem.DeleteFile(tmpFile.ID.ToString());
							ActualItemObject.Picture = string.Empty;
							ActualItemObject.IDPicture = string.Empty;
						}
					}

					SQLFile sqlFile;
					if (returnType == ImageSelectorReturnType.FileName)
					{
						sqlFile = sqlFileSystem.CreateFile(SQLLevels.Products, ActualItemObject.IDProduct);
						using (MemoryStream ms = new MemoryStream())
						{
							int width;
							int height;
							int length;
							if (ImageProcessor.CreateThumbnailFromFile(fileName, ms, infrastructure, out width, out height, out length))
							{
								sqlFile.AssignThumbnailFromStream(ms);
							}
							ActualItemObject.Picture = newFileName;
							ActualItemObject.IDPicture = sqlFile.ID.ToString();
							sqlFile.OriginalFileName = System.IO.Path.GetFileNameWithoutExtension(ActualItemObject.Picture);
							sqlFile.OriginalExtension = System.IO.Path.GetExtension(fileName);
							sqlFile.OriginalPath = System.IO.Path.GetDirectoryName(fileName);
							sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
							sqlFile.DataAssigned = true;
							sqlFile.AssignDataFromFile(fileName);
							sqlFile.DataWidth = width;
							sqlFile.DataHeight = height;
							sqlFile.ImageType = 0;
						}
					}
					else
					{
						using (MemoryStream ms = new MemoryStream())
						{
							bool saveURL = false;
							if (isURL)
							{
								int width;
								int height;
								int length;
								byte[] data;
								// This overload also returns the downloaded bytes, which are kept
								// in OriginalImage when the thumbnail succeeds.
								int result = ImageProcessor.CreateThumbnailFromURL(fileName, ms, infrastructure, out width, out height, out length, out data);
								if (result == 0)
								{
									sqlFile = sqlFileSystem.CreateFile(SQLLevels.Products, ActualItemObject.IDProduct);
									sqlFile.OriginalFileName = fileName;
									sqlFile.OriginalExtension = ".url";
									sqlFile.DataAssigned = true;
									sqlFile.DataWidth = width;
									sqlFile.DataHeight = height;
									sqlFile.Size = length;
									sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
									sqlFile.ImageType = 1;
									sqlFile.AssignThumbnailFromStream(ms);
									sqlFile.OriginalImage = data;
									ActualItemObject.Picture = sqlFile.OriginalFileName.ToString();
									ActualItemObject.IDPicture = sqlFile.ID.ToString();
								}
								else if (result == 1)
								{
									if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553),
										string.Format(infrastructure.LanguageManager.GetString(552), fileName), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
										saveURL = true;
								}
								else if (result == 2)
								{
									StandardHTMLDialog.Show(
										infrastructure.LanguageManager.GetString(553),
										infrastructure.LanguageManager.GetString(554), MessageBoxButtons.OK, MessageBoxIcon.Hand);
								}
							}
							else
								saveURL = true;

							if (saveURL)
							{
								sqlFile = sqlFileSystem.CreateFile(SQLLevels.Products, ActualItemObject.IDProduct);
								sqlFile.OriginalFileName = fileName;
								sqlFile.OriginalExtension = ".url";
								sqlFile.DataAssigned = true;
								sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
								sqlFile.ImageType = 1;
								ActualItemObject.Picture = sqlFile.OriginalFileName.ToString();
								ActualItemObject.IDPicture = sqlFile.ID.ToString();
							}
						}
					}

                    DataChanged();
					ShowImagesInListBox();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// Asks for confirmation, then deletes the stored thumbnail. The product fields are cleared
		/// and the view refreshed only when the store still holds the file.
		/// </summary>
		private void btnDeleteThumbnail_Click(object sender, EventArgs e)
		{
			try
			{
				if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(512),
					infrastructure.LanguageManager.GetString(513), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					SQLFile tmpFile = sqlFileSystem.GetFileByID(ActualItemObject.IDThumbnail);
					if (tmpFile != null)
					{
						sqlFileSystem.DeleteFile(tmpFile.ID.ToString());
						ActualItemObject.Thumbnail = string.Empty;
						ActualItemObject.IDThumbnail = string.Empty;
						ShowImagesInListBox();
                        DataChanged();
					}
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// Large-picture counterpart of btnDeleteThumbnail_Click, using IDPicture and message 514.
		/// </summary>
		private void btnDeleteBigPicture_Click(object sender, EventArgs e)
		{
			try
			{
				if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(512),
					infrastructure.LanguageManager.GetString(514), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					SQLFile tmpFile = sqlFileSystem.GetFileByID(ActualItemObject.IDPicture);
					if (tmpFile != null)
					{
						sqlFileSystem.DeleteFile(tmpFile.ID.ToString());
						ActualItemObject.Picture = string.Empty;
						ActualItemObject.IDPicture = string.Empty;
						ShowImagesInListBox();
                        DataChanged();
					}
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// Opens the clicked picture in a viewer. The SQLFile may be a placeholder built by
		/// ShowImagesInListBox from the stored name alone.
		/// </summary>
		private void imageListBox_MouseImageClick(object sender, SQLFile sqlFile, short imgType)
		{
			try
			{
				AsyncImageViewer imageViewer = new AsyncImageViewer();
				imageViewer.ShowImage(sqlFile, infrastructure);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}
			
		/// <summary>
		/// A click on an empty slot starts the matching add action: slot 1 for the thumbnail, slot
		/// 2 for the large picture. It does so only while that add button is enabled. These slot
		/// numbers are separate from the picture types 1 and 0 passed to GetImageFileName.
		/// </summary>
		private void imageListBox_MouseImageEmptyClick(object sender, int index, short imgType)
		{
			try
			{
					if (imgType == 1 && btnAddThumbnail.Enabled) btnAddThumbnail_Click(btnAddThumbnail, new EventArgs());
					else if (imgType == 2 && btnAddBigPicture.Enabled) btnAddBigPicture_Click(btnAddBigPicture, new EventArgs());
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}
		  
		/// <summary>
		/// Rebuilds the preview list as at most one item holding the thumbnail and the large
		/// picture. The list is empty when both names are empty.
		/// </summary>
		private void ShowImagesInListBox()
		{
			imageListBox.BeginUpdate();
			try
			{
				imageListBox.Items.Clear();
				if (ActualItemObject.Thumbnail != string.Empty || ActualItemObject.Picture != string.Empty)
				{
					SQLFile sqlF1 = null;
					SQLFile sqlF2 = null;

					if (ActualItemObject.IDThumbnail != string.Empty)
					{
						sqlF1 = sqlFileSystem.GetFileByID(ActualItemObject.IDThumbnail);
					}
					if (ActualItemObject.IDPicture != string.Empty)
					{
						sqlF2 = sqlFileSystem.GetFileByID(ActualItemObject.IDPicture);
					}
					// The delete buttons follow whether the store holds each file. When both names
					// are empty they are not updated here.
					btnDeleteThumbnail.Enabled = sqlF1 != null;
					btnDeleteBigPicture.Enabled = sqlF2 != null;

					// A name with no stored file still gets a placeholder SQLFile, so its slot
					// shows the name. With no name, DataAssigned false marks the slot as empty.
					if (sqlF1 == null)
					{
						sqlF1 = new SQLFile();
						if (!string.IsNullOrEmpty(ActualItemObject.Thumbnail))
						{
							sqlF1.OriginalFileName = ActualItemObject.Thumbnail;
							sqlF1.OriginalExtension = System.IO.Path.GetExtension(ActualItemObject.Thumbnail);
							sqlF1.OriginalPath = ActualItemObject.Thumbnail;
							sqlF1.FileDescription = SQLFile.GetFileDescription(sqlF1.OriginalExtension);
							sqlF1.DataAssigned = true;
						}
						else
							sqlF1.DataAssigned = false;
					}

					if (sqlF2 == null)
					{
						sqlF2 = new SQLFile();
						if (!string.IsNullOrEmpty(ActualItemObject.Picture))
						{
							sqlF2.OriginalFileName = ActualItemObject.Picture;
							sqlF2.OriginalExtension = System.IO.Path.GetExtension(ActualItemObject.Picture);
							sqlF2.FileDescription = SQLFile.GetFileDescription(sqlF2.OriginalExtension);
							sqlF2.OriginalPath = ActualItemObject.Picture;
							sqlF2.DataAssigned = true;
						}
						else
							sqlF2.DataAssigned = false;
					}

					ImageListBoxItem imageItem = new ImageListBoxItem(sqlF1, sqlF2);
					imageListBox.Items.Add(imageItem);
				}
				// The general delete button is enabled when either picture name is set, whether or
				// not its file exists in the store.
				btnDeletePicture.Enabled = ActualItemObject.Thumbnail != string.Empty || ActualItemObject.Picture != string.Empty;
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
			finally
			{
				// EndUpdate sits in finally so it always pairs with the BeginUpdate above, even
				// when building the item fails.
				imageListBox.EndUpdate();
			}
		}
		

		private void timeFocusSender_Tick(object sender, EventArgs e)
		{
			try
			{
				// The timer is switched off first, so each start of timeFocusSender leads to a
				// single ShowPrices call.
				timeFocusSender.Enabled = false;
				ShowPrices();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}
		#endregion
	}
}
