using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
  {
  /// <summary>
  /// This class represents a tab within the tab container
  /// </summary>
  public class AVTab
    {
    #region Fields

    ///<summary> This tab's caption</summary>
    private string text;
    ///<summary> This tab's path</summary>
    private System.Drawing.Drawing2D.GraphicsPath graphicsPath;
    ///<summary> This tab's width</summary>
    private int tabWidth;
    ///<summary> This tab's image index</summary>
    private int imageIndex;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AVTab"/> class.
    /// </summary>
    /// <param name="text">This tab's caption.</param>
    /// <param name="imageIndex">The image index.</param>
    public AVTab(string text, int imageIndex)
      {
      // The caption and image index are fixed at construction; the path and width start at null
      // and zero until layout code sets them.
      this.text = text;
      this.imageIndex = imageIndex;
      }

    #endregion

    #region Properties

    ///<summary>
    /// Gets or sets the text of the tab
    /// </summary>
    public string Text
      {
      get
        {
        return text;
        }
      set
        {
        text = value;
        }
      }

    ///<summary>
    /// Gets or sets the graphics path associated with the tab
    /// </summary>
    public System.Drawing.Drawing2D.GraphicsPath TabGraphicsPath
      {
      get
        {
        return graphicsPath;
        }
      set
        {
        graphicsPath = value;
        }
      }

    ///<summary>
    /// Gets or sets the width of the tab
    /// </summary>
    public int TabWidth
      {
      get
        {
        return tabWidth;
        }
      set
        {
        tabWidth = value;
        }
      }

    ///<summary>
    /// Gets the image index
    /// </summary>
    public int ImageIndex
      {
      // ImageIndex is read-only, so changing a tab's image requires creating a new AVTab.
      get
        {
        return imageIndex;
        }
      }

    #endregion
    }
  }
