// Stand-in for System.Anoop.Graph.DrawGraph, outside code that no package registry serves: draws the
// pie chart of a poll's results (one slice per answer, labelled with the answer and its share) into
// a bitmap, with ZedGraph. Only the constructor and Draw3DPieGraph are called.
using System.Drawing;
using ZedGraph;

namespace System.Anoop.Graph
{
	public class DrawGraph
	{
		private static readonly Color[] Colors = { Color.SteelBlue, Color.Orange, Color.ForestGreen, Color.Firebrick,
			Color.MediumPurple, Color.Goldenrod, Color.Teal, Color.Sienna, Color.HotPink, Color.Gray };

		private readonly string[] legends;
		private readonly float[] values;
		private readonly string title;
		private readonly string subTitle;
		private readonly string fontFamily;
		private readonly int alpha;

		public int Width = 420;
		public int Height = 300;

		/// <param name="legends">popisky dilku (stejne poradi jako values)</param>
		/// <param name="values">hodnoty dilku</param>
		/// <param name="title">nadpis grafu (prazdny = bez nadpisu)</param>
		/// <param name="subTitle">podnadpis, pripojeny k nadpisu</param>
		/// <param name="fontFamily">pismo popisku</param>
		/// <param name="alpha">pruhlednost barev dilku (0-255)</param>
		public DrawGraph(string[] legends, float[] values, string title, string subTitle, string fontFamily, int alpha)
		{
			if (legends == null || values == null || legends.Length != values.Length)
				throw new ArgumentException("legends and values differ in length");
			this.legends = legends;
			this.values = values;
			this.title = title ?? string.Empty;
			this.subTitle = subTitle ?? string.Empty;
			this.fontFamily = string.IsNullOrEmpty(fontFamily) ? "Arial" : fontFamily;
			this.alpha = Math.Max(0, Math.Min(255, alpha));
		}

		/// <summary>
		/// Kolacovy graf s mirne vysunutymi dilky; prazdny (nulovy) vysledek da prazdny kolac.
		/// </summary>
		public Bitmap Draw3DPieGraph()
		{
			string caption = (title + " " + subTitle).Trim();
			GraphPane pane = new GraphPane(new RectangleF(0, 0, Width, Height), caption, string.Empty, string.Empty);
			pane.Title.IsVisible = caption.Length > 0;
			pane.Title.FontSpec.Family = fontFamily;
			pane.Legend.FontSpec.Family = fontFamily;
			pane.Legend.Position = LegendPos.Right;
			pane.Fill = new Fill(Color.White);
			pane.Chart.Fill = new Fill(Color.White);
			pane.Chart.Border.IsVisible = false;

			double total = 0;
			foreach (float v in values)
				total += Math.Max(0, v);
			for (int i = 0; i < values.Length; i++)
			{
				Color color = Color.FromArgb(alpha, Colors[i % Colors.Length]);
				string share = total > 0 ? string.Format(" ({0:0.#} %)", 100.0 * Math.Max(0, values[i]) / total) : string.Empty;
				PieItem slice = pane.AddPieSlice(Math.Max(0, values[i]), color, Color.White, 45f, 0.05, legends[i] + share);
				slice.LabelType = PieLabelType.None;
			}

			using (Bitmap canvas = new Bitmap(Width, Height))
			using (Graphics g = Graphics.FromImage(canvas))
				pane.AxisChange(g);
			return pane.GetImage();
		}
	}
}
