/*
 * Drives the image panel of the layout editor: selecting an entry in the image list shows a
 * preview, file details and width and height fields for the image assigned to that image
 * identifier in the current schema, and buttons let the user replace, resize or remove that image.
 * Replacing and removing first clone the schema when it cannot be edited (background-priority
 * identifiers skip this), reselect the matching identifier in the reloaded list, then write file
 * records through sqlFileSystem, save the Image object and call ApplyChanges before
 * ShowSelectedImage refreshes the preview. Size edits store an explicit width or height on the
 * Image, and int.MinValue on either means the file's own dimension is used. Changing the schema in
 * the combo box reloads layout, CSS and images, and warns when an active slideshow had pictures
 * before the change. The shared state is the selected ImageListBoxImageHolder, sqlFileSystem,
 * layoutModule and the cbSchemata selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        /// <summary>
        /// Picks one of three display cases for the selected holder: a stored image file with a
        /// thumbnail, a URL image, or anything else, which is shown as no image. It then calls
        /// UpdateImageSize, which sizes the picture box and fills the size fields for the same
        /// three cases.
        /// </summary>
        private void ShowSelectedImage( )
		{
			ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.SelectedItem;

			// With no selection the panel is hidden and UpdateImageSize is not reached, because
			// that method reads the holder without a null check.
			if( holder == null )
			{
				spHorizontalSplitter.Visible = pnlImage.Visible = false;
			}
			else
			{
				spHorizontalSplitter.Visible = pnlImage.Visible = true;
				// The wait cursor covers decoding of the full image data, and the finally block
				// restores the default cursor even if decoding throws.
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				try
				{
					tpImageName.Text = " " + holder.ImageIdentifier.Description;
					// A stored image file counts as displayable only once a thumbnail is assigned.
					// Without one it fails this test and also the URL test below, so it lands in
					// the no-image branch.
					if( holder.SqlFile != null && holder.SqlFile.ImageType == (int)SQLFileImageType.ImageFile && holder.SqlFile.IsThumbnailAssigned( ) )
					{
						// The preview comes from the full file data, not the thumbnail. When no
						// data is assigned, pbImage.Image is not set in this branch.
						if( holder.SqlFile.IsDataAssigned( ) )
						{
							using( MemoryStream ms = new MemoryStream( holder.SqlFile.Data ) )
							{
								pbImage.Image = GetImage(ms);
							}
						}
						btnRemoveImage.Enabled = lblImageWidth.Enabled = lblImageHeight.Enabled = tbImageWidth.Enabled = tbImageHeight.Enabled = btnSetDefaultSize.Enabled = true;


						leImageName.Text = holder.SqlFile.OriginalFileName;
						leImageType.Text = holder.SqlFile.FileDescription;
						// The size label needs both dimensions above zero. For example, 640 by 480
						// is formatted with strSizeFormat together with the file size string,
						// while a width of 0 leaves the label empty.
						if( holder.SqlFile.DataWidth > 0 && holder.SqlFile.DataHeight > 0 )
							leImageSize.Text = String.Format( strSizeFormat, holder.SqlFile.DataWidth, holder.SqlFile.DataHeight, holder.SqlFile.GetFileSizeString( ) );
						else
							leImageSize.Text = String.Empty;
						leImagePath.Text = holder.SqlFile.OriginalPath;

						leImagePath.Visible = true;
						leImageName.Visible = true;
						leImageSize.Visible = true;
						leImageType.Visible = true;

					}
					else
					{
						// A URL image has no data to decode, so the preview uses its stored
						// thumbnail or the globe icon. The path label is hidden because the URL
						// itself is kept in OriginalFileName.
						if( holder.SqlFile != null && holder.SqlFile.ImageType == (int)SQLFileImageType.Url )
						{
							if( holder.SqlFile.IsThumbnailAssigned( ) )
								pbImage.Image = holder.SqlFile.GetThumbnailAsImage( );
							else
								pbImage.Image = Properties.Resources.globe48;

							btnRemoveImage.Enabled = lblImageWidth.Enabled = lblImageHeight.Enabled = tbImageWidth.Enabled = tbImageHeight.Enabled = btnSetDefaultSize.Enabled = true;

							leImageName.Text = holder.SqlFile.OriginalFileName;
							leImageType.Text = holder.SqlFile.FileDescription;
							if( holder.SqlFile.DataWidth > 0 && holder.SqlFile.DataHeight > 0 )
								leImageSize.Text = String.Format( strSizeFormat, holder.SqlFile.DataWidth, holder.SqlFile.DataHeight, holder.SqlFile.GetFileSizeString( ) );
							else
								leImageSize.Text = String.Empty;

							leImagePath.Visible = false;
							leImageName.Visible = true;
							leImageSize.Visible = true;
							leImageType.Visible = true;
						}
						else
						{
							// Nothing usable is assigned, so the placeholder is shown and the size
							// and remove controls are disabled. The name label shows localized
							// text 1423 instead of a file name.
							pbImage.Image = Properties.Resources.none48;

							btnRemoveImage.Enabled = lblImageWidth.Enabled = lblImageHeight.Enabled = tbImageWidth.Enabled = tbImageHeight.Enabled = btnSetDefaultSize.Enabled = false;

							leImageName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString( 1423 );
							leImageName.Visible = true;

							leImagePath.Visible = false;
							leImageSize.Visible = false;
							leImageType.Visible = false;

						}
					}

					// Runs after every branch, so the picture box size and the width and height
					// fields always match the case chosen above.
					UpdateImageSize( );
				}
				finally
				{
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}
			}
        }

        /// <summary>
        /// Expects a selected item in lbImages. A stored file is previewed at its effective size, a
        /// URL image at a fixed size, and anything else at the placeholder's size.
        /// </summary>
        private void UpdateImageSize( )
        {
            ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.SelectedItem;

            // For a stored file the preview is stretched to the effective size. For example, an
            // explicit width of 300 on the Image sets pbImage.Width to 300, and the field shows
            // 300 through the format string from resource 1424.
            if( holder.SqlFile != null && holder.SqlFile.IsThumbnailAssigned( ) && holder.SqlFile.ImageType == (int)SQLFileImageType.ImageFile )
            {
                int iWidth = this.GetSelectedImageWidth();

                tbImageWidth.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString( 1424 ), iWidth );
                pbImage.Width = iWidth;

                int iHeight = this.GetSelectedImageHeight();
                
                tbImageHeight.Text = String.Format( InstanceInfo.Infrastructure.LanguageManager.GetString( 1424 ), iHeight ) ;
                pbImage.Height = iHeight;

                pnlImageWarning.Visible = false;

            }
            else if( holder.SqlFile != null && holder.SqlFile.ImageType == (int)SQLFileImageType.Url )
            {
                int iWidth = this.GetSelectedImageWidth();
                // int.MinValue is the "no size" marker returned when neither the Image nor the
                // file provides a value, and it is shown as an empty field instead of a huge
                // negative number.
                if( iWidth == int.MinValue )
                    tbImageWidth.Text = string.Empty;
                else
                    tbImageWidth.Text = String.Format( InstanceInfo.Infrastructure.LanguageManager.GetString( 1424 ), iWidth );


                int iHeight = this.GetSelectedImageHeight();
                if( iHeight == int.MinValue )
                    tbImageHeight.Text = string.Empty;
                else
                    tbImageHeight.Text = String.Format( InstanceInfo.Infrastructure.LanguageManager.GetString( 1424 ), iHeight );



                // A URL preview is never scaled to the image's dimensions. It takes the globe
                // icon's size when there is no thumbnail, or THUMBNAIL_WIDTH by THUMBNAIL_HEIGHT
                // when there is one. The warning panel is shown only in the thumbnail case.
                if( !holder.SqlFile.IsThumbnailAssigned( ) )
                {
                    pbImage.Width = Properties.Resources.globe48.Width;
                    pbImage.Height = Properties.Resources.globe48.Height;
                    pnlImageWarning.Visible = false;
                }
                else
                {
                    pbImage.Width = THUMBNAIL_WIDTH;
                    pbImage.Height = THUMBNAIL_HEIGHT;
                    pnlImageWarning.Visible = true;
                }
            }
            else
            {
                // The no-image case resets the picture box to the placeholder's size and clears
                // both fields.
                pbImage.Width = Properties.Resources.none48.Width;
                pbImage.Height = Properties.Resources.none48.Height;
                tbImageWidth.Text = string.Empty;
                tbImageHeight.Text = string.Empty;
                pnlImageWarning.Visible = false;
            }
        }

        /// <summary>
        /// Each selection change, including one made in code by setting SelectedIndex, rebuilds the
        /// preview.
        /// </summary>
        private void lbImages_SelectedIndexChanged( object sender, EventArgs e )
        {
            ShowSelectedImage( );
        }

        private void spImageSplitter_Paint( object sender, PaintEventArgs e )
        {
            // Fills with a top-to-bottom gradient (angle 90) from ControlLight to Window, sized to
            // pnlImageContainer's client area. The brush is disposed after each paint.
            using( System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush( pnlImageContainer.ClientRectangle, System.Drawing.SystemColors.ControlLight, System.Drawing.SystemColors.Window, 90 ) )
            {
                e.Graphics.FillRectangle( brush, pnlImageContainer.ClientRectangle );
            }
        }

        private void pnlImageContainer_Paint( object sender, PaintEventArgs e )
        {
            // Same gradient as the splitter, but it starts from a lighter tint of ControlLight
            // produced by ControlPaint.LightLight.
            using( System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush( pnlImageContainer.ClientRectangle, ControlPaint.LightLight( System.Drawing.SystemColors.ControlLight ), System.Drawing.SystemColors.Window, 90 ) )
            {
                e.Graphics.FillRectangle( brush, pnlImageContainer.ClientRectangle );
            }
        }

        public bool IsImageUsedInOtherCondition( int imageID )
        {
            return false;
        }

        /// <summary>
        /// Replaces the image of the selected identifier with a new file, a URL, or an existing
        /// image. Editing happens in place when the schema is editable or the identifier has
        /// background priority; otherwise the schema is cloned first.
        /// </summary>
        private void btnChangeImage_Click(object sender, EventArgs e)
        {
            ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.SelectedItem;
            bool bSchemaWasCloned = false;

            //Pouze provest clonovani pokud schema neni priraditelne
            if(!CanEditActualSchema() && holder.ImageIdentifier.Priority != (int)Quaretix.InShop.LayoutModule.Image.ImagePriorities.Background)
            {
                //Provest clonovani
                DoCloneActualSchema();
                // Cloning replaces the list contents, so this flag tells the code below to find
                // the matching identifier again in the new schema.
                bSchemaWasCloned = true;
            }


            // CanEditActualSchema is checked again after cloning. If the clone still cannot be
            // edited and the identifier is not a background one, nothing changes and only the list
            // is repainted.
            if(CanEditActualSchema() || holder.ImageIdentifier.Priority == (int)Quaretix.InShop.LayoutModule.Image.ImagePriorities.Background)
            {


                // doslo k naklonovani
                if( bSchemaWasCloned )
                {
                    // najedeme na image identifier podle nazvu
                    int index = FindImageIdentifier( holder.ImageIdentifier );
                    // vybereme image identifier se stejnym nazvem v novem schematu
                    if( index > -1 )
                    {
                        // Setting SelectedIndex raises SelectedIndexChanged and refreshes the
                        // preview. Re-reading the holder makes the writes below go to the cloned
                        // schema's identifier. When no match is found (index -1), the old holder
                        // stays in use.
                        lbImages.SelectedIndex = index;
                        // takze neprepisujeme, stejne se tak muze stat jen u imageidentifieru z miniatur - seskupeni
                        holder = (ImageListBoxImageHolder)lbImages.SelectedItem;
                    }
                }


                bool bIsUrlImage;
                string returnValue;
                ImageSelectorReturnType returnType;

                // When SelectImage returns false, nothing changes and only the list is repainted.
                // Otherwise returnValue is a file path, a URL, or an existing image ID in text
                // form, depending on returnType.
                if( ImageSelector.ImageSelector.SelectImage( InstanceInfo.Infrastructure, out returnValue, out bIsUrlImage, out returnType,true ) )
                {
                    if( returnType == ImageSelectorReturnType.FileName )
                    {
                        // Order matters here: build the new file record, remove the old image,
                        // create the new Image, point it at the new file's ID, save, set
                        // holder.SqlFile, then call ApplyChanges before refreshing, so
                        // ShowSelectedImage reads the new record.
                        SQLFile sqlPicfile = sqlFileSystem.CreateFile( SQLLevels.SkinImages, 0 );

                        using( MemoryStream thumbStream = new MemoryStream() )
                        {
                            int width;
                            int height;
                            int filesize;
                            // A thumbnail is attached only if CreateThumbnailFromFile succeeds,
                            // but the width and height it returns are stored as DataWidth and
                            // DataHeight either way.
                            if( Quaretix.InShop.Designer.ImageSelector.ImageProcessor.CreateThumbnailFromFile( returnValue, thumbStream, InstanceInfo.Infrastructure, out width, out height, out filesize ) )
                            {
                                sqlPicfile.AssignThumbnailFromStream( thumbStream );
                            }
                            // For example, a path like C:\img\logo.png gives the name logo, the
                            // extension .png and the path C:\img, and the Image's Path becomes
                            // logo.png.
                            sqlPicfile.OriginalFileName = Path.GetFileNameWithoutExtension( returnValue );
                            sqlPicfile.OriginalExtension = Path.GetExtension( returnValue );

                            sqlPicfile.OriginalPath = Path.GetDirectoryName( returnValue );
                            sqlFileSystem.SetFileDescription( sqlPicfile, sqlPicfile.OriginalExtension );
                            sqlPicfile.DataAssigned = true;

                            sqlPicfile.AssignDataFromFile( returnValue );
                            sqlPicfile.DataWidth = width;
                            sqlPicfile.DataHeight = height;
                            sqlPicfile.ImageType = (int)SQLFileImageType.ImageFile;

                            // Must run before CreateImage replaces SelectedImage, because it works
                            // on the identifier's current Image and deletes its file only when no
                            // other identifier uses it.
                            CheckAndDeleteSelectedImage( holder );

                            holder.ImageIdentifier.CreateImage( );

                            holder.ImageIdentifier.SelectedImage.Guid = sqlPicfile.ID.ToString( );
                            holder.ImageIdentifier.SelectedImage.Path = sqlPicfile.OriginalFileName + sqlPicfile.OriginalExtension;

                            // A schema already set on the new Image is kept. Only an Image without
                            // one takes the combo box's current schema.
                            if( holder.ImageIdentifier.SelectedImage.Schema == null )
                                holder.ImageIdentifier.SelectedImage.Schema = cbSchemata.SelectedItem as Schema;

                            holder.ImageIdentifier.SelectedImage.Save();
                            holder.SqlFile = sqlPicfile;

                            sqlFileSystem.ApplyChanges( );
                            ShowSelectedImage( );
                            // Only this file-path branch passes the new file name to the CSS
                            // parser, as the background image of the rule named after the
                            // identifier. The URL branches do not call it.
                            schemaImageChanged( holder.ImageIdentifier, sqlPicfile.OriginalFileName + sqlPicfile.OriginalExtension );
                        }
                    }
                    else if( returnType == ImageSelectorReturnType.URL )
                    {
                        using( MemoryStream thumbStream = new MemoryStream() )
                            {
                        // Set when a URL record should be created without a downloaded thumbnail,
                        // either after the user confirms or when the selector did not mark the
                        // value as an image URL.
                        bool bCreateURLImage = false;
                        if( bIsUrlImage )
                        {
                            int width;
                            int height;
                            int filesize;

                            // Result 0 gives a full record with thumbnail, dimensions and size.
                            // Result 1 asks a yes/no question, and Yes creates a bare URL record
                            // below. Result 2 shows an error and creates nothing. Any other value
                            // also creates nothing.
                            int res = ImageProcessor.CreateThumbnailFromURL( returnValue, thumbStream, InstanceInfo.Infrastructure,
                                                                             out width, out height, out filesize );
                            if( res == 0 )
                            {
                                SQLFile sqlPicfile = sqlFileSystem.CreateFile( SQLLevels.SkinImages,
                                                                               0 );
                                sqlPicfile.OriginalFileName = returnValue;
                                sqlPicfile.OriginalExtension = ".url";
                                sqlPicfile.DataAssigned = true;
                                sqlPicfile.DataWidth = width;
                                sqlPicfile.DataHeight = height;
                                sqlPicfile.Size = filesize;
                                sqlFileSystem.SetFileDescription( sqlPicfile, sqlPicfile.OriginalExtension );
                                sqlPicfile.ImageType = (int)SQLFileImageType.Url;

                                sqlPicfile.AssignThumbnailFromStream( thumbStream );

                                CheckAndDeleteSelectedImage( holder );

                                holder.ImageIdentifier.CreateImage( );

                                holder.ImageIdentifier.SelectedImage.Guid = sqlPicfile.ID.ToString( );
                                // The URL text itself becomes the Image's Path, since
                                // OriginalFileName holds the whole URL.
                                holder.ImageIdentifier.SelectedImage.Path = sqlPicfile.OriginalFileName.ToString( );

                                if( holder.ImageIdentifier.SelectedImage.Schema == null )
                                    holder.ImageIdentifier.SelectedImage.Schema = cbSchemata.SelectedItem as Schema;

                                holder.ImageIdentifier.SelectedImage.Save();
                                holder.SqlFile = sqlPicfile;

                                sqlFileSystem.ApplyChanges( );
                                ShowSelectedImage( );
                            }
                            else if( res == 1 )
                            {
                                if( StandardHTMLDialog.Show(
                                    InstanceInfo.Infrastructure.LanguageManager.GetString( 553 ),
                                    String.Format( InstanceInfo.Infrastructure.LanguageManager.GetString( 552 ), returnValue ),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.Yes
                                    )
                                    bCreateURLImage = true;
                            }
                            else if( res == 2 )
                            {
                                StandardHTMLDialog.Show( InstanceInfo.Infrastructure.LanguageManager.GetString( 553 ), InstanceInfo.Infrastructure.LanguageManager.GetString( 554 ),
                                                     MessageBoxButtons.OK, MessageBoxIcon.Error );
                            }
                        }
                        else
                            bCreateURLImage = true;

                        // The bare record gets no thumbnail, dimensions or size here, only the
                        // URL, the .url extension and the Url image type. It follows the same
                        // delete, create, save and apply order as the other branches.
                        if( bCreateURLImage )
                        {
                            SQLFile sqlPicfile = sqlFileSystem.CreateFile( SQLLevels.SkinImages,
                                                                           0 );
                            sqlPicfile.OriginalFileName = returnValue;
                            sqlPicfile.OriginalExtension = ".url";
                            sqlPicfile.DataAssigned = true;
                            sqlFileSystem.SetFileDescription( sqlPicfile, sqlPicfile.OriginalExtension );
                            sqlPicfile.ImageType = (int)SQLFileImageType.Url;

                            CheckAndDeleteSelectedImage( holder );

                            holder.ImageIdentifier.CreateImage( );

                            holder.ImageIdentifier.SelectedImage.Guid = sqlPicfile.ID.ToString( );
                            holder.ImageIdentifier.SelectedImage.Path = sqlPicfile.OriginalFileName.ToString( );

                            if( holder.ImageIdentifier.SelectedImage.Schema == null )
                                holder.ImageIdentifier.SelectedImage.Schema = cbSchemata.SelectedItem as Schema;

                            holder.ImageIdentifier.SelectedImage.Save();
                            holder.SqlFile = sqlPicfile;
                            sqlFileSystem.ApplyChanges( );
                            ShowSelectedImage( );

                        }
                    }
                    }
                    else
                    {
                        // The value is an existing image ID, and int.MinValue means none was
                        // chosen. That early return also skips enabling Save and repainting the
                        // list.
                        if( int.Parse( returnValue ) == int.MinValue ) return;
                        Quaretix.InShop.LayoutModule.Image image = layoutModule.GetImage( int.Parse( returnValue ) );

                     

                        // The existing Image is attached to the identifier through UpdateImage
                        // without creating a new file, and the previous image is not passed to
                        // CheckAndDeleteSelectedImage in this branch.
                        holder.ImageIdentifier.UpdateImage( image );

                        if( holder.ImageIdentifier.SelectedImage.Schema == null )
                            holder.ImageIdentifier.SelectedImage.Schema = cbSchemata.SelectedItem as Schema;

                        holder.ImageIdentifier.SelectedImage.Save();

                        // The file record is looked up by the reused Image's Guid, so the preview
                        // shows the shared file.
                        holder.SqlFile = GetSqlFileByImageID( image.Guid );
                        sqlFileSystem.ApplyChanges( );
                        ShowSelectedImage( );

                    }




                    // Reached after any of the three return types is handled, which marks the skin
                    // as having unsaved changes.
                    btnSave.Enabled = true;
                }
            }

            // Runs on every path, including when no edit was allowed, so the owner-drawn list
            // reflects the current state.
            lbImages.Invalidate( );
        }

        private void imageListChanged()
        {
            notifySchemaImageUpdated();
        }

        /// <summary>
        /// Points the CSS background rule named after the identifier at the new file name, then
        /// tells the CSS setting components about the change.
        /// </summary>
        private void schemaImageChanged( ImageIdentifier imageIdentifier, string fileName )
        {
            CurrentCssParser.UpdateBackgroundImage( imageIdentifier.Name, fileName );

            notifySchemaImageUpdated();
        }

        private void notifySchemaImageUpdated()
        {
            // Only instances that hold a component implementing ICssSchemaImageSettingComponent
            // are notified, and null entries are skipped.
            foreach( CssClientComponentInstance instance in cssClientComponentInstances )
            {
                if( instance != null && instance.Instance != null && instance.Instance is ICssSchemaImageSettingComponent )
                {
                    (instance.Instance as ICssSchemaImageSettingComponent).SchemaImageUpdated();
                }
            }
        }

        /// <summary>
        /// Removes the identifier's current image before a replacement. A non-built-in Image that
        /// no other identifier uses under the current schema and active language has its file
        /// deleted and is marked deleted and saved. A shared non-built-in Image is left alone.
        /// </summary>
        public void CheckAndDeleteSelectedImage( ImageListBoxImageHolder holder )
        {
            if( holder.ImageIdentifier.SelectedImage != null && !holder.ImageIdentifier.SelectedImage.ISObject.BuiltIn )
            {
                if( !layoutModule.IsImageUsedByOtherIdentifier( holder.ImageIdentifier.SelectedImage, holder.ImageIdentifier, cbSchemata.SelectedItem as Schema, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage ) )
                {
                    sqlFileSystem.DeleteFile( holder.ImageIdentifier.SelectedImage.Guid );
                    // PrepareForUpdate comes before the changes, as in every other edit of an
                    // Image in this file, and Save then persists the deleted mark.
                    holder.ImageIdentifier.SelectedImage.PrepareForUpdate();
                    holder.ImageIdentifier.SelectedImage.SignedAsDeleted(false);
                    holder.ImageIdentifier.SelectedImage.Save();
                }
            }
            else
            {
                // pokud je SelectedImage null musime zapoznamenat SQlfile na null. 
                // pokud to zapominame muze dojit k situaci ze pri uloznei image dojde k restoru souboru
                // ktery byl vybrany v prubehu designovani
                holder.ImageIdentifier.DeleteImage( );
                // This branch runs both when SelectedImage is null and when it is built-in. In
                // both cases the identifier drops its image and the holder forgets the file.
                holder.SqlFile = null;
            }
            // tady nesmime znepristupnit tlacitko Save - pokud jsme smazali neco co se uz nemuze vratit zpet
        }

        /// <summary>
        /// An explicit width on the Image wins. int.MinValue there means no override, so the file's
        /// DataWidth is used instead. For example, Width int.MinValue with DataWidth 640 gives 640.
        /// Without an Image or an override, holder.SqlFile must be set.
        /// </summary>
        private int GetSelectedImageWidth()
        {
            int iWidth = int.MinValue;
            ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.SelectedItem;
            if( holder.ImageIdentifier.SelectedImage != null && holder.ImageIdentifier.SelectedImage.Width != int.MinValue  )
                iWidth = holder.ImageIdentifier.SelectedImage.Width;
            else
                iWidth = holder.SqlFile.DataWidth;
            
            return iWidth;
        }

        /// <summary>
        /// Same rule as the width: the Image's Height unless it is int.MinValue, otherwise the
        /// file's DataHeight.
        /// </summary>
        private int GetSelectedImageHeight()
        {
            int iHeight = int.MinValue;
            ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.SelectedItem;
            
            if( holder.ImageIdentifier.SelectedImage != null && holder.ImageIdentifier.SelectedImage.Height != int.MinValue  )
                iHeight = holder.ImageIdentifier.SelectedImage.Height;
            else
                iHeight = holder.SqlFile.DataHeight;

            return iHeight;
        }

        /// <summary>
        /// Keeps only the characters '0' to '9' in order. "120 px" gives "120", "-5" gives "5",
        /// "1.5" gives "15", and text with no digits gives an empty string, which int.TryParse
        /// rejects.
        /// </summary>
        private string GetNumberFromText( string text )
        {
            StringBuilder result = new StringBuilder();
            for( int i = 0; i <= text.Length - 1; i++ )
                if( text[i] >= '0' && text[i] <= '9' )
                    result.Append( text[i] );
            return result.ToString();
        }

        /// <summary>
        /// On focus the field shows the bare number instead of the resource 1424 format, so the
        /// user edits plain digits. The "no size" marker is shown as an empty field.
        /// </summary>
        private void tbImageWidth_Enter( object sender, EventArgs e )
        {
            int iWidth = this.GetSelectedImageWidth();
            if( iWidth == int.MinValue )
                tbImageWidth.Text = string.Empty;
            else
                tbImageWidth.Text = iWidth.ToString();
        }

        /// <summary>
        /// On leaving the field the digits are stored as the Image's explicit width. With no
        /// digits, a value too large for int (such as "99999999999"), or no SelectedImage, nothing
        /// is stored. UpdateImageSize then re-formats the field either way.
        /// </summary>
        private void tbImageWidth_Leave( object sender, EventArgs e )
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                string strWidth = GetNumberFromText( tbImageWidth.Text );
                int iWidth;

                if( int.TryParse( strWidth, out iWidth ) )
                {
                    ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.SelectedItem;
                    if( holder.ImageIdentifier.SelectedImage != null )
                    {
                        holder.ImageIdentifier.SelectedImage.PrepareForUpdate();
                        holder.ImageIdentifier.SelectedImage.Width = iWidth;
                        holder.ImageIdentifier.SelectedImage.Save();
                    }
                }

                UpdateImageSize();
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same as the width field: the bare height on focus, or an empty field for the
        /// int.MinValue marker.
        /// </summary>
        private void tbImageHeight_Enter( object sender, EventArgs e )
        {
            int iHeight = this.GetSelectedImageHeight();

            if( iHeight == int.MinValue )
                tbImageHeight.Text = string.Empty;
            else
                tbImageHeight.Text = iHeight.ToString();
        }

        /// <summary>
        /// Stores the digits as the explicit height under the same rules as the width field, then
        /// re-formats through UpdateImageSize.
        /// </summary>
        private void tbImageHeight_Leave( object sender, EventArgs e )
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                string strHeight = GetNumberFromText( tbImageHeight.Text );
                int iHeight;

                if( int.TryParse( strHeight, out iHeight ) )
                {
                    ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.SelectedItem;
                    if( holder.ImageIdentifier.SelectedImage != null )
                    {
                        holder.ImageIdentifier.SelectedImage.PrepareForUpdate();
                        holder.ImageIdentifier.SelectedImage.Height = iHeight;
                        holder.ImageIdentifier.SelectedImage.Save();
                    }
                }

                UpdateImageSize();
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Writing int.MinValue to both dimensions removes the overrides, so the getters fall back
        /// to the file's DataWidth and DataHeight.
        /// </summary>
        private void btnSetDefaultSize_Click( object sender, EventArgs e )
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
				ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.SelectedItem;
                if( holder.ImageIdentifier.SelectedImage != null )
                {
                    holder.ImageIdentifier.SelectedImage.PrepareForUpdate();
                    holder.ImageIdentifier.SelectedImage.Width = int.MinValue;
                    holder.ImageIdentifier.SelectedImage.Height = int.MinValue;
                    holder.ImageIdentifier.SelectedImage.Save();
                }
                UpdateImageSize();
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

		/// <summary>
		/// Removes the selected identifier's image, with the same clone-and-reselect step as
		/// btnChangeImage_Click. The identifier is detached and the changes applied first; the file
		/// is then deleted only when it is not built-in and no other identifier uses it.
		/// </summary>
		private void btnRemoveImage_Click(object sender, EventArgs e)
		{
			ImageListBoxImageHolder holder = (ImageListBoxImageHolder)lbImages.SelectedItem;
			bool bSchemaWasCloned = false;

			//Pouze provest clonovani pokud schema neni priraditelne
			if (!CanEditActualSchema() && holder.ImageIdentifier.Priority != (int)Quaretix.InShop.LayoutModule.Image.ImagePriorities.Background)
			{
				//Provest clonovani
				DoCloneActualSchema();
				bSchemaWasCloned = true;
			}

			if (CanEditActualSchema() || holder.ImageIdentifier.Priority == (int)Quaretix.InShop.LayoutModule.Image.ImagePriorities.Background)
			{

			//  doslo k naklonovani
            if( bSchemaWasCloned )
            {
                // najedeme na image identifier podle nazvu
                int index = FindImageIdentifier( holder.ImageIdentifier );
                // vybereme image identifier se stejnym nazvem v novem schematu
                if( index > -1 )
                {
                    lbImages.SelectedIndex = index;
                    // Re-reading after selection points the removal at the cloned schema's
                    // identifier, not the one in the replaced list.
                    holder = (ImageListBoxImageHolder)lbImages.SelectedItem;
                }
                // Without a match the new schema has no such identifier, so nothing is removed.
                else
                    holder = null;
            }

			if( holder != null )
			{
			// najedeme na image se skutecnym obrazkem
			if( holder.ImageIdentifier.SelectedImage != null )
				holder.ImageIdentifier.SelectedImage.PrepareForUpdate();
			// The Image is captured before DeleteImage detaches it from the identifier, so it can
			// still be checked for sharing and deleted below.
			Quaretix.InShop.LayoutModule.Image image = holder.ImageIdentifier.SelectedImage;

			holder.ImageIdentifier.DeleteImage();
			holder.SqlFile = null;
			sqlFileSystem.ApplyChanges();

			// Built-in images and images shared with another identifier under the current schema
			// and active language keep their file and record.
			if( image != null && !image.ISObject.BuiltIn )
			{
				// dvoji vystup musi v tomto pripade zustat, jinak pri
				// ulozeni dojde k obnoveni souboru z kose
				if( !layoutModule.IsImageUsedByOtherIdentifier( image, holder.ImageIdentifier, cbSchemata.SelectedItem as Schema, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage ) )
				{
					image.PrepareForUpdate();
					// File deletion, the deleted mark, the save and ApplyChanges are grouped in
					// one database transaction, which the finally block commits.
					InstanceInfo.Infrastructure.DbEngine.BeginTransaction();
					try
					{
						sqlFileSystem.DeleteFile( image.Guid );
						image.SignedAsDeleted(false);
						image.Save();
						sqlFileSystem.ApplyChanges();
					}
					finally
					{
						InstanceInfo.Infrastructure.DbEngine.CommitTransaction();
					}
				}
			}
			}

			// Enabled whenever the edit branch was entered, including when no matching identifier
			// was found after cloning.
			btnSave.Enabled = true;
			}
			
			// Runs even when editing was not allowed, so the preview and list always reflect the
			// current selection.
			ShowSelectedImage();
			lbImages.Invalidate();

		}

        private void pnlImageWarning_Paint( object sender, PaintEventArgs e )
        {
            // A horizontal gradient (angle 0) from a fixed RGB color into Window, sized to the
            // warning panel's client area.
            using( System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush( pnlImageWarning.ClientRectangle, Color.FromArgb( 255, 220, 220 ), System.Drawing.SystemColors.Window, 0f ) )
            {
                e.Graphics.FillRectangle( brush, pnlImageWarning.ClientRectangle );
            }
        }

        /// <summary>
        /// Applies the layout stored on the selected schema. Nothing happens when the combo box has
        /// no Schema selected.
        /// </summary>
        private void ShowSelectedLayout()
        {
            Schema schema = cbSchemata.SelectedItem as Schema;
            if( schema != null )
            {
                SetLayout( schema.SelectedLayout );
            }
        }

        /// <summary>
        /// Sets the business core's ActiveSkin to the selected skin as a side effect before reading
        /// identifiers, so the collection reflects that skin. It returns true at the first
        /// slideshow identifier with a selected image and a non-empty Guid, and false when there is
        /// no skin or no such identifier.
        /// </summary>
        private bool getAreSliderPictures()
        {
            if(lbSkins.SelectedItem == null)
                return false;
            InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = getSelectedSkin();
            
            Quaretix.InShop.LayoutModule.ImageIdentifierCollection imdColl = layoutModule.GetAllImageIdentifiers();
            // The collection is set to order by priority with the Slideshow priority before it is
            // counted and indexed.
            imdColl.OrderByPriority = true;
            imdColl.Priority = (int)Quaretix.InShop.LayoutModule.Image.ImagePriorities.Slideshow;
            for( int i = 0; i <= imdColl.Count - 1; i++ )
            {
                Quaretix.InShop.LayoutModule.ImageIdentifier imageIdentifier = (Quaretix.InShop.LayoutModule.ImageIdentifier)imdColl[i];
                try
                {
                    if (imageIdentifier.SelectedImage != null && imageIdentifier.SelectedImage.Guid != string.Empty)
                        return true;
                }
                catch (Exception ex)
                {  
                    throw ex;
                }
            }
            return false;
        }

        /// <summary>
        /// Same test as the overload below, with the slide count discarded.
        /// </summary>
        private bool getIsSliderActive()
        {
            int SLIDECOUNT;
            return getIsSliderActive( out SLIDECOUNT );
        }

        /// <summary>
        /// Reads the "Slider" tag from the MainPageUI tag groups. slideCount is set to 0 first, so
        /// it is 0 on every early return.
        /// </summary>
        private bool getIsSliderActive(out int slideCount)
        {
            slideCount = 0;
            TagGroups mainPageUIGroups = layoutModule.GetTagGroups( MainPageUI );
            if(mainPageUIGroups != null)
            {
                Tag sliderTag = mainPageUIGroups.Tags.FindTag("Slider");
                if( sliderTag == null )
                {
                    return false;
                }
                else
                {
                    bool bEnabled = false;
                    object tagValue = sliderTag.GetTagValue("Enabled");
                    if (tagValue != null && tagValue is bool)
                        bEnabled = (bool)tagValue;

                    // SLIDECOUNT may be stored as an int or as numeric text. For example, "3"
                    // gives 3, while "abc" or any other type leaves 0.
                    tagValue = sliderTag.GetTagValue("SLIDECOUNT");
                    int parsedCount;
                    int SLIDECOUNT = 0;
                    if (tagValue != null && tagValue is int)
                        SLIDECOUNT = (int)tagValue;
                    else if (tagValue != null && tagValue is string)
                    {
                        if (int.TryParse((string)tagValue, out parsedCount))
                            SLIDECOUNT = parsedCount;
                    }
                    
                    slideCount = SLIDECOUNT;

                    // The slider is active only if it is enabled and has at least one slide. For
                    // example, Enabled true with a count of 0 gives false.
                    return bEnabled && SLIDECOUNT > 0;
                }
            }
            else
            {
                return false;
            }

        }

        private void cbSchemata_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Read before the skin's schema is replaced below, so this tells whether the slideshow
            // was active and had pictures under the previous schema. A check below runs again once
            // the new schema's images are loaded.
            bool sliderIsActive = getIsSliderActive() && getAreSliderPictures();
    
            // CSS import and export need a selected schema.
            btnImportCss.Enabled = btnExportCss.Enabled = cbSchemata.SelectedIndex >= 0;

            // eventsLock is nonzero while the combo box is being changed in code. In that case the
            // skin keeps its schema and Save is not enabled; only user-driven changes reassign it.
            if( lbSkins.SelectedItem != null && eventsLock == 0 )
            {
                (lbSkins.SelectedItem as Skin).Schema = cbSchemata.SelectedItem as Schema;
                btnSave.Enabled = true;
            }

            // ask object to create clone
            (cbSchemata.SelectedItem as Schema).PrepareForUpdate();
            // fillComboPosLayout may change SelectedLayout. When none ends up selected, the
            // schema's own layout is applied. Otherwise Save is enabled if the chosen layout
            // differs from the schema's, and the CSS is switched.
            fillComboPosLayout( cbSchemata.SelectedItem as Schema );
            if(SelectedLayout == null)
            {
                ShowSelectedLayout();
            }
            else
            {
                // pokud neni ve fillComboPosLayout() zmenen layout (tzv. pokud ji s nim zmenen nemel), je treba zmenu povolit v sekci
                // v ktere je umitena kontrola po nacteni schema za ucelem potvrzeni zmeny layout u schema.... 
                if(this.SelectedLayout !=  (cbSchemata.SelectedItem as Schema).SelectedLayout)
                {
                    btnSave.Enabled = true;
                }
                switchCss();
            }
            
            // Images are reloaded for the new schema before the slideshow check, so
            // getAreSliderPictures reads the new schema's identifiers, and old warnings are
            // cleared first.
            LoadImages();
            warningPanel.ClearAll();
            if( eventsLock == 0 )
            {
                // Warns only if the slideshow was active with pictures before the change: a strong
                // warning when the new schema has no slideshow pictures, otherwise a notice that
                // the pictures depend on the schema.
                if( sliderIsActive )
                {
                    bool areSliderPictures = getAreSliderPictures();

                    if( !areSliderPictures )
                        showStrongWarning( "warningMissingSliderPicturesOnSchemaChange", "updateSliderImages" );
                    else
                    {
                        showWarning( "warningSliderPicturesDependOnSchema" );
                    }

                }
            }
        }
    }
}
