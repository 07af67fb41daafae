/*
 * Edits the selectable properties and the assemblies (component groups) of the product held in
 * ActualItemObject, turning list selections, check boxes and buttons into changes on that business
 * object. Each change is followed by DataChanged and a redraw of the affected list, and every
 * handler logs exceptions through ProtocolSender rather than rethrowing. The assembly list and the
 * model are linked by assemblyIndexes: row k of lbAssemblies shows
 * ComponentGroupForProducts[assemblyIndexes[k]], and ShowProductAssemblies rebuilds this mapping.
 * The disableAssemblyEvents flag stops the product check and amount handlers, and nested calls to
 * ShowActualAssemblyInfo, while the component list is being refilled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Designer.Modules
{
	public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
	{
		/// <summary>
		/// Show everything about selectable properties editor.
		/// </summary>
		private void ShowSelectedProductSelectableProperty()
		{
			// Syncs the property detail area with the list selection. With no selection every
			// settings control is hidden and delete is disabled. Otherwise it fills name, unit and
			// description and shows only the settings control whose PropertyType matches the
			// property type.
			try
			{
				if (lbSelectableParameters.SelectedItem == null)
				{
					btnDeleteProperty.Enabled = false;
					for (int i = 0; i < selectablePropertySettings.Count; i++)
					{
						selectablePropertySettings[i].Visible = false;
					}
					lblPropertyName.Text = String.Empty;
					lblPropertyInfo.Visible = false;
					pnlPropertyInfo.Visible = false;
					chbMustChoose.Visible = false;
				}
				else
				{
					// Selects the matching grid row only when the index is inside the grid's row
					// count, so a grid with fewer rows than the list does not throw.
					if (lbSelectableParameters.SelectedIndex != -1 && lbSelectableParameters.SelectedIndex < dgSelectableParameters.Rows.Count)
						dgSelectableParameters.Rows[lbSelectableParameters.SelectedIndex].Selected = true;
					lblPropertyInfo.Visible = true;
					chbMustChoose.Visible = true;

					ProductPropertyRefinement productPropertyRefinement = ((ProductPropertyRefinement)this.lbSelectableParameters.SelectedItem);
					// Any exception while reading the localized name, such as a null
					// SelectedLangAttrs, falls back to the object's TextID.
					try
					{
						lblPropertyName.Text = productPropertyRefinement.Property.SelectedLangAttrs.Name;
					}
					catch
					{
						lblPropertyName.Text = productPropertyRefinement.Property.ISObject.TextID;
					}

					// An empty unit shows the same language string as an empty description, greyed
					// out, so the field is never blank.
					if (productPropertyRefinement.Property.Unit == string.Empty)
					{
						this.leMeasurementUnit2.Text = this.infrastructure.LanguageManager.GetString(73);
						this.leMeasurementUnit2.ForeColor = SystemColors.GrayText;
					}
					else
					{
						this.leMeasurementUnit2.Text = productPropertyRefinement.Property.Unit;
						this.leMeasurementUnit2.ForeColor = SystemColors.ControlText;

					}
					
					// The null check comes first, so a property with no attributes in the selected
					// language takes the placeholder branch instead of throwing.
					if(productPropertyRefinement.Property.SelectedLangAttrs != null && productPropertyRefinement.Property.SelectedLangAttrs.Description != string.Empty)
					{
						this.leDesc2.Text = productPropertyRefinement.Property.SelectedLangAttrs.Description;
						this.leDesc2.ForeColor = SystemColors.ControlText;
						this.leDesc2.ScrollBars = ScrollBars.Vertical;
					}
					else
					{ // description is null or is empty
						this.leDesc2.Text = this.infrastructure.LanguageManager.GetString(73);//none
						this.leDesc2.ForeColor = SystemColors.GrayText;
						this.leDesc2.ScrollBars = ScrollBars.None;
					}

					pnlPropertyInfo.Visible = true;
					chbMustChoose.Checked = productPropertyRefinement.MustChoose;
					btnDeleteProperty.Enabled = true;
					// Each settings control is given this editor as CodebookEdit before ShowData
					// runs. Controls of other types are hidden, so at most the matching ones stay
					// visible.
					for (int i = 0; i < selectablePropertySettings.Count; i++)
					{
						if ((int)((IProductSelectablePropertyInterface)selectablePropertySettings[i]).PropertyType == ActualObjectSelectableProperty.Property.Type)
						{
							((IProductSelectablePropertyInterface)selectablePropertySettings[i]).CodebookEdit = this;
							((IProductSelectablePropertyInterface)selectablePropertySettings[i]).ShowData();
							selectablePropertySettings[i].BackColor = System.Drawing.Color.Transparent;
							selectablePropertySettings[i].Visible = true;
						}
						else
							selectablePropertySettings[i].Visible = false;
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are only logged, so the panel can be left half-updated if a step throws.
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void lbSelectableParameters_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				ShowSelectedProductSelectableProperty();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void btnDeleteProperty_Click(object sender, EventArgs e)
		{
			try
			{
				// Nothing happens without a selection. After removal the list is rebuilt, so the
				// selection moves to whatever that rebuild selects.
				if (lbSelectableParameters.SelectedItem == null) return;

				ActualItemObject.RemoveSelectableProperty(((ProductPropertyRefinement)lbSelectableParameters.SelectedItem).Property);
				DataChanged();
				ShowProductSelectableParameters();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		private void btnAddProperty_Click(object sender, EventArgs e)
		{
			try
			{
				// An empty result from the codebook dialog leaves the product unchanged and skips
				// DataChanged.
				List<BaseBusinessObject> boObjects = CodebookHelper.ShowCodebookForSelection(true, new PropertiesCodebook(), this.infrastructure, null);
				if (boObjects.Count > 0)
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					for (int i = 0; i < boObjects.Count; i++)
					{
						try
						{
							// Each chosen property is added on its own. A property already on the
							// product throws EPropertyRefinementExists, which shows a warning
							// naming its TextID and moves on to the next one, so one duplicate
							// does not cancel the rest.
							ProductPropertyRefinement propertyRefinements = ActualItemObject.AddNewSelectableProperty((Property)boObjects[i]);
							// For a property of type 7, one text-value refinement is added for
							// every entry in its PropertyTextValues.
							if (propertyRefinements.Property.Type == 7)
							{
								for (int j = 0; j < propertyRefinements.Property.PropertyTextValues.Count; j++)
								{
									propertyRefinements.AddProductPropertyTextValueRefinement(propertyRefinements.Property.PropertyTextValues[j]);
								}
							}
						}
						catch (EPropertyRefinementExists)
						{
							Property aProp = (Property)boObjects[i];
							StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(867), string.Format(infrastructure.LanguageManager.GetString(866), aProp.ISObject.TextID), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}

					// DataChanged runs once after the whole batch, even when every item was a
					// duplicate.
					DataChanged();
					ShowProductSelectableParameters();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
			finally
			{
				// The cursor is reset here, so it is restored even if the loop throws.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		private void SplittersMoved(object sender, SplitterEventArgs e)
		{
			try
			{
				// Any splitter move writes all six panel sizes to the module's SQL config section,
				// not just the one that moved.
				infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "SelectablePropertiesVerticalSplitter", this.pnlSelectableProps.Width);
				infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "SelectablePropertiesHorizontalSplitter", this.pnlPropertyInfo.Height);
				infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "PropertiesVerticalSplitter", this.pnlParams.Width);
				infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "PropertiesHorizontalSplitter", this.pnlParamInfo.Height);
				infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "AssemblyHorizontalSplitter", this.pnlAssProps.Height);
				infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "AssemblyVerticalSplitter", this.pnlAss.Width);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// Rebuilds assemblyIndexes as the numbers 0..n-1 sorted by ProductAssembliesComparer, then
		/// lists the groups in that order. Example: with three groups sorted to [2,0,1], row 0
		/// shows group 2. The optional argument picks the row to select, otherwise row 0 is
		/// selected; the argument is not range-checked.
		/// </summary>
		private void ShowProductAssemblies(params int[] newSelectedIndex)
		{
			// BeginUpdate is paired with EndUpdate in the finally block, so the list redraws even
			// after an error.
			lbAssemblies.BeginUpdate();
			try
			{
				lbAssemblies.Items.Clear();
				assemblyIndexes.Clear();
				for (int i = 0; i < ActualItemObject.ComponentGroupForProducts.Count; i++)
					assemblyIndexes.Add(i);
				ProductAssembliesComparer pac = new ProductAssembliesComparer();
				pac.ActualProduct = ActualItemObject;
				assemblyIndexes.Sort(pac);
				for (int i = 0; i < ActualItemObject.ComponentGroupForProducts.Count; i++)
					lbAssemblies.Items.Add(ActualItemObject.ComponentGroupForProducts[assemblyIndexes[i]].ComponentGroup);

				if (lbAssemblies.Items.Count > 0)
				{
					if (newSelectedIndex.Length == 0)
						lbAssemblies.SelectedIndex = 0;
					else
						lbAssemblies.SelectedIndex = newSelectedIndex[0];
				}
				UpdateAssButtonsState();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
			finally
			{
				lbAssemblies.EndUpdate();
			}
		}

		/// <summary>
		/// Показ информации о текущей спецификации.
		/// </summary>
		private void ShowActualAssemblyInfo()
		{
			// The guard stops re-entry. Filling lbProducts raises check events, and this method
			// can be reached again from lbProducts_ItemCheck while it is already running.
			if (disableAssemblyEvents)
				return;

			disableAssemblyEvents = true;

			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				if (lbAssemblies.SelectedItem == null)
				{
					lblAssemblyInfo.Visible = false;
					lblAssemblyName.Text = String.Empty;
				}
				else
				{
					lblAssemblyInfo.Visible = true;
					// Uses the name in the language chosen in tbLangAttrs, or the TextID when that
					// language has no attributes.
					if (((ComponentGroup)lbAssemblies.SelectedItem).LanguageDependant.GetLangAttr(tbLangAttrs.GetSelectedLanguage()) != null)
						lblAssemblyName.Text = ((ComponentGroup)lbAssemblies.SelectedItem).LanguageDependant.GetLangAttr(tbLangAttrs.GetSelectedLanguage()).Name;
					else
						lblAssemblyName.Text = ((ComponentGroup)lbAssemblies.SelectedItem).ISObject.TextID;
					// Converts the visible row to the model index through assemblyIndexes; using
					// SelectedIndex directly would select the wrong group after sorting.
					ComponentGroupForProduct compGr = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];
					lbProducts.BeginUpdate();
					try
					{
						lbProducts.Items.Clear();
						String name = String.Empty;
						bool isChecked = false;
						int maxLength = 0;
						int actualLen = 0;
						// The Graphics object is used only to measure each catalogue number in the
						// list font and is disposed by the using block.
						using(Graphics graphics = Graphics.FromHwnd(lbProducts.Handle))
						{
							for (int i = 0; i < compGr.ComponentGroup.ComponentInComponentGroups.Count; i++)
							{
								if (compGr.ComponentGroup.ComponentInComponentGroups[i].Product.ProductBase.GetLangAttrs(tbLangAttrs.GetSelectedLanguageID()) != null)
									name = compGr.ComponentGroup.ComponentInComponentGroups[i].Product.ProductBase.GetLangAttrs(tbLangAttrs.GetSelectedLanguageID()).Name;
								else
									name = compGr.ComponentGroup.ComponentInComponentGroups[i].Product.ISObject.TextID;
								isChecked = false;
								// A member of the group is checked when its product's primary key
								// matches one of the components already chosen for this product.
								for (int x = 0; x < compGr.ComponentForProductCompGroups.Count; x++)
								{
									if (compGr.ComponentForProductCompGroups[x].Product.PrimaryKey == compGr.ComponentGroup.ComponentInComponentGroups[i].Product.PrimaryKey)
									{
										isChecked = true;
										break;
									}
								}
								// Each row is the catalogue number, a tab, then the name. The
								// widest catalogue number seen so far is kept in lbProducts.Tag.
								lbProducts.Items.Add(String.Format("{0}\t{1}", compGr.ComponentGroup.ComponentInComponentGroups[i].Product.CatalogueNumber, name), isChecked);
								actualLen = (int)graphics.MeasureString(compGr.ComponentGroup.ComponentInComponentGroups[i].Product.CatalogueNumber, lbProducts.Font).Width;
								if (actualLen > maxLength)
								{
									maxLength = actualLen;
									lbProducts.Tag = maxLength;
								}
							}
						}
					}
					finally
					{
						lbProducts.EndUpdate();
					}
					lbProducts.HighlightedItem = GetDefaultComponentGroupIndex();
					// A default amount of Int32.MinValue or of zero or less is replaced by 1 and
					// written back to the group. Example: 0 becomes 1 before it is shown.
					if (compGr.DefaultAmount == Int32.MinValue || compGr.DefaultAmount <= 0)
						compGr.DefaultAmount = 1;
					leDefaultAmount.Value = compGr.DefaultAmount;

					// For product type 1 the per-assembly options are disabled and unchecked and
					// their panel is hidden. The choosing type is still shown from the stored
					// value but is read-only.
					if (ActualItemObject.Type == 1) // komplet
					{
						pnlAssProps.Visible = false;
						cbCanChooseDifferentAmountThanDefault.Enabled = false;
						cbCanChooseDifferentAmountThanDefault.Checked = false;
						cbCanChooseMoreParts.Enabled = false;
						cbCanChooseMoreParts.Checked = false;
						chbRequired.Enabled = false;
						chbRequired.Checked = false;
						cbChoosingType.Enabled = false;
						cbChoosingType.SelectedIndex = (int)compGr.ChoosingMethod;
					}
					else
					{
						pnlAssProps.Visible = true;
						chbRequired.Enabled = true;
						cbCanChooseMoreParts.Enabled = true;
						cbCanChooseDifferentAmountThanDefault.Enabled = true;
						cbChoosingType.Enabled = true;
						cbCanChooseDifferentAmountThanDefault.Checked = compGr.CanChooseDifferentAmountThanDefault;
						cbCanChooseMoreParts.Checked = compGr.CanChooseMoreParts;
						chbRequired.Checked = !compGr.Required;
						cbChoosingType.SelectedIndex = (int)compGr.ChoosingMethod;
					}
					ShowProductInfo();
				}
				UpdateAssButtonsState();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
			finally
			{
				Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			// The flag is cleared before the first product is selected, so the selection handler
			// that fires here runs normally.
			disableAssemblyEvents = false;
			if (lbProducts.Items.Count > 0 && lbProducts.SelectedIndex < 0)
				lbProducts.SelectedIndex = 0;
		}

		/// <summary>
		/// Owner-draws each assembly row: a 16x16 icon at the left, then the name 20 pixels in,
		/// vertically centred, on one line and trimmed with an ellipsis. Index -1, drawn for an
		/// empty list, gets only the background.
		/// </summary>
		private void lbAssemblies_DrawItem(object sender, DrawItemEventArgs e)
		{
			SolidBrush brush = null;
			StringFormat format = null;
			try
			{
				e.DrawBackground();
				if (e.Index == -1)
					return;

				e.Graphics.DrawImage(Properties.Resources.kostka, e.Bounds.X, e.Bounds.Y, 16, 16);
				String txt = String.Empty;
				try
				{
					// Any failure while reading the localized name falls back to TextID.
					txt = (((ListBox)sender).Items[e.Index] as ComponentGroup).LanguageDependant.GetLangAttr(tbLangAttrs.GetSelectedLanguage()).Name;
				}
				catch
				{
					txt = ((ComponentGroup)((ListBox)sender).Items[e.Index]).ISObject.TextID;
				}

				format = new StringFormat();
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.LineAlignment = StringAlignment.Center;
				format.Alignment = StringAlignment.Near;
				format.FormatFlags = StringFormatFlags.NoWrap;

				// Selected rows use the highlight text colour so the text stays readable on the
				// selection background.
				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
					brush = new SolidBrush(SystemColors.HighlightText);
				else
					brush = new SolidBrush(SystemColors.ControlText);
				e.Graphics.DrawString(txt, ((ListBox)sender).Font, brush, new RectangleF(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height), format);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
			finally
			{
				// The brush and format are disposed in finally, which also covers the early return
				// for index -1.
				if (brush != null)
					brush.Dispose();
				if (format != null)
					format.Dispose();
			}
		}

		/// <summary>
		/// Zalození spesifikace.
		/// </summary>
		private void btnAddAssembly_Click(object sender, EventArgs e)
		{
			List<BaseBusinessObject> boObjects;
			int i;
			ComponentGroupForProduct newAssembly;
			try
			{
				boObjects = CodebookHelper.ShowCodebookForSelection(true, new ComponentGroupsCodebook(), this.infrastructure, null);
				if (boObjects.Count > 0)
				{
					Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					try
					{
						for (i = 0; i < boObjects.Count; i++)
						{
							// Each new group gets a provisional ordering of count × TAB_OWNFILES,
							// and its index is appended to assemblyIndexes, so it goes after the
							// current display order.
							newAssembly = this.ActualItemObject.AddComponentGroup((ComponentGroup)boObjects[i]);
							newAssembly.GroupOrdering = ActualItemObject.ComponentGroupForProducts.Count * TAB_OWNFILES;
							assemblyIndexes.Add(ActualItemObject.ComponentGroupForProducts.Count - 1);
						}
						// Renumbers every group by its display position: row i gets i ×
						// TAB_OWNFILES. Example: rows 0, 1, 2 get 0, TAB_OWNFILES and 2 ×
						// TAB_OWNFILES. This depends on assemblyIndexes still matching the current
						// display order.
						for (i = 0; i < ActualItemObject.ComponentGroupForProducts.Count; i++)
							ActualItemObject.ComponentGroupForProducts[assemblyIndexes[i]].GroupOrdering = i * TAB_OWNFILES;
						DataChanged();

						// Rebuilding re-sorts the groups and selects the first row.
						this.ShowProductAssemblies();
					}
					catch (Exception ex)
					{
						ProtocolSender.Instance.LogException(ex, this.infrastructure);
					}
					finally
					{
						Cursor.Current = System.Windows.Forms.Cursors.Default;
					}
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		private void lbAssemblies_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowActualAssemblyInfo();
		}

		/// <summary>
		/// Обработка изменения состояния выхода продукта в спецификации.
		/// </summary>
		private void lbProducts_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Ignored while ShowActualAssemblyInfo is filling the list, because adding rows that
			// are already checked raises this event.
			if (disableAssemblyEvents)
				return;
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				// Получаем актуальный детальный объект спецификации.
				ComponentGroupForProduct compGr = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];
				if (e.NewValue == CheckState.Checked)
				{ // Добавление новой составляющей.
					// For type 2 the checked product is added to the chosen ones. For any other
					// type the chosen list is cleared first, so only the new product stays chosen;
					// it becomes the default and the panel is redrawn.
					if (ActualItemObject.Type == 2)
					{ // Составной продукт
						compGr.AddNewComponent(compGr.ComponentGroup.ComponentInComponentGroups[e.Index].Product);
					}
					else
					{ // Комплект
						compGr.ComponentForProductCompGroups.ClearItems();
						compGr.AddNewComponent(compGr.ComponentGroup.ComponentInComponentGroups[e.Index].Product);
						SetDefaultProduct(e.Index);
						ShowActualAssemblyInfo();
					}
					DataChanged();
				}
				else
				{ // Odebrání závislosti z detailního dokumentu.
					// Unchecking the default component is refused: a dialog is shown and NewValue
					// is set back to Checked, so the check box does not change.
					var defaultComponent = GetComponentForProductCompGroup(e.Index);
					if (defaultComponent != null && defaultComponent.IsDefault)
					{
						StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(920), InstanceInfo.Infrastructure.LanguageManager.GetString(919), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						e.NewValue = CheckState.Checked;
					}
					else
					{
						// Otherwise the first chosen component with the same primary key is
						// removed. If none matches, nothing is removed, but DataChanged still
						// runs.
						int id = compGr.ComponentGroup.ComponentInComponentGroups[e.Index].Product.PrimaryKey;
						int idx = -1;
						for (int i = 0; i < compGr.ComponentForProductCompGroups.Count; i++)
						{
							if (compGr.ComponentForProductCompGroups[i].Product.PrimaryKey == id)
							{
								idx = i;
								break;
							}
						}
						if (idx >= 0)
							compGr.ComponentForProductCompGroups.Remove(idx);
					}
					DataChanged();
					// Показываем информацию о продукте.
					ShowProductInfo();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
			finally
			{
				Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			
			// After either branch the clicked row is selected and the selection handler is called
			// directly, so the product details match that row.
			lbProducts.SelectedIndex = e.Index;
			lbProducts_SelectedIndexChanged(sender, e);
		}

		private void btnAssUp_Click(object sender, EventArgs e)
		{
			MoveSelectedAssemblyUp();
		}

		private void btnAssDown_Click(object sender, EventArgs e)
		{
			MoveSelectedAssemblyDown();
		}

		/// <summary>
		/// Swaps GroupOrdering with the row above, then re-sorts and selects the moved group at its
		/// new row. There is no check for row 0; UpdateAssButtonsState disables the up button
		/// there, and a call with index 0 reaches the catch block through an out-of-range index.
		/// </summary>
		private void MoveSelectedAssemblyUp()
		{
			try
			{
				// Zapamatování aktuální ordering.
				int order = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]].GroupOrdering;

				// Změna aktuální ordering.
				ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]].GroupOrdering =
					ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex - 1]].GroupOrdering;

				// Změna ordering u toho před aktuálním.
				ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex - 1]].GroupOrdering = order;
				DataChanged();
				this.ShowProductAssemblies(lbAssemblies.SelectedIndex - 1);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		/// <summary>
		/// Mirror of MoveSelectedAssemblyUp for the row below, relying on the down button being
		/// disabled on the last row.
		/// </summary>
		private void MoveSelectedAssemblyDown()
		{
			try
			{
				// Zapamatování aktuální ordering.
				int order = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]].GroupOrdering;

				// Změna aktuální ordering.
				ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]].GroupOrdering =
					ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex + 1]].GroupOrdering;

				// Změna ordering u spesifikace za aktuální.
				ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex + 1]].GroupOrdering = order;
				DataChanged();
				this.ShowProductAssemblies(lbAssemblies.SelectedIndex + 1);
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		/// <summary>
		/// Delete needs any selection, up needs row 1 or later, and down needs a row no later than
		/// count − 2. Example: with 3 rows and row 2 selected, only delete and up are enabled. The
		/// detail area is visible only when delete is enabled.
		/// </summary>
		private void UpdateAssButtonsState()
		{
			try
			{
				btnDeleteAssembly.Enabled = lbAssemblies.Items.Count > 0 && (lbAssemblies.SelectedIndex >= 0);
				btnAssUp.Enabled = lbAssemblies.Items.Count > 1 && (lbAssemblies.SelectedIndex >= 1);
				btnAssDown.Enabled = lbAssemblies.Items.Count > 1 && (lbAssemblies.SelectedIndex <= lbAssemblies.Items.Count - 2);
				pnlAssArea.Visible = btnDeleteAssembly.Enabled;
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		/// <summary>
		/// The combo index is stored as the ChoosingMethod value, which ShowActualAssemblyInfo
		/// reads back the same way. With no selected assembly, SelectedIndex −1 throws here and the
		/// error is only logged.
		/// </summary>
		private void cbChoosingType_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				ComponentGroupForProduct compGr = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];
				compGr.ChoosingMethod = (short)cbChoosingType.SelectedIndex;
				DataChanged();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		private void leDefaultAmount_OnValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Applies the same rule as ShowActualAssemblyInfo: a value of Int32.MinValue or of
				// zero or less becomes 1 before it is stored on the selected group.
				if (leDefaultAmount.Value == Int32.MinValue || leDefaultAmount.Value <= 0)
					leDefaultAmount.Value = 1;

				ComponentGroupForProduct compGr = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];
				compGr.DefaultAmount = leDefaultAmount.Value;
				DataChanged();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		private void cbCanChooseDifferentAmountThanDefault_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Writes to the group on the selected assembly row. With no selection the lookup
				// throws and the error is only logged.
				ComponentGroupForProduct compGr = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];
				compGr.CanChooseDifferentAmountThanDefault = cbCanChooseDifferentAmountThanDefault.Checked;
				DataChanged();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		private void cbCanChooseMoreParts_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Same selected-group lookup as the other option handlers; the new value takes
				// effect on the next DataChanged save.
				ComponentGroupForProduct compGr = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];
				compGr.CanChooseMoreParts = cbCanChooseMoreParts.Checked;
				DataChanged();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		private void leAmount_OnValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Skipped while the list is being refilled, so values set during display are not
				// written back.
				if (disableAssemblyEvents)
					return;
				// An amount of zero or less is stored as Int32.MinValue. The amount is written
				// only when the selected product is one of the chosen components.
				if (leAmount.Value <= 0)
					leAmount.Value = Int32.MinValue;

				ComponentOfProduct comp = GetComponentOfProduct(lbProducts.SelectedIndex);
				if (comp != null)
				{
					comp.Amount = leAmount.Value;
					DataChanged();
				}
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		/// <summary>
		/// Matches a row of lbProducts, which follows ComponentInComponentGroups order, to the
		/// chosen component with the same product primary key. Returns null for a negative index or
		/// for a product that is not chosen.
		/// </summary>
		private ComponentOfProduct GetComponentOfProduct(int index)
		{
			ComponentOfProduct comp = null;
			if (index >= 0)
			{
				ComponentGroupForProduct compGr = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];
				int prKey = compGr.ComponentGroup.ComponentInComponentGroups[index].Product.PrimaryKey;
				for (int i = 0; i < compGr.ComponentForProductCompGroups.Count; i++)
				{
					if (compGr.ComponentForProductCompGroups[i].Product.PrimaryKey == prKey)
					{
						comp = compGr.ComponentForProductCompGroups[i].ComponentOfProduct;
						break;
					}
				}
			}
			return comp;
		}
	}
}
