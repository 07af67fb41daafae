/*
 * Holds per-paragraph layout data: the line indices that belong to a paragraph, plus an optional
 * alignment and margins. Paragraphs finds the paragraph that owns a given line by searching
 * linearly.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.GUI.Components
{
  class ParagraphInfo
  {
    public List<int> Lines;
    public Nullable<HorizontalTextAlignment> Alignment;
    public ParagraphInfo()
    {
      Lines = new List<int>();
      TopMargin = 0;
    }
    public void AddLine(int line)
    {
      // Duplicate line indices are ignored.
      if (!Lines.Contains(line)) Lines.Add(line);
    }
    private float top, bottom, left;
    public float TopMargin { get { return top; } set { top=value; } }
    public float BottomMargin { get { return bottom; } set { bottom=value; } }
    public float LeftMargin { get { return left; } set { left=value; } }
  }
  class Paragraphs : List<ParagraphInfo>
  {
    /// <summary>
    /// Returns the first paragraph listing the line, or null if no paragraph does.
    /// </summary>
    public ParagraphInfo getParagraphForLine(int line)
    {
      foreach (ParagraphInfo pi in this)
        if (pi.Lines.Contains(line)) { return pi;}
      return null;
    }
  }
}
