/*
 * Shows or hides an AVDockPanel by toggling Visible and restoring a saved size, guarded by the
 * panel's Sliding and pin state. Hiding stores the current width (left or right docking) or height
 * (other docking) in RestoreSize. Showing sets that size to zero, makes the panel visible, moves
 * it in its parent's control order, and then applies RestoreSize.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum AVDockPanelSliderEffect
    {
        Show,
        Hide,
        ShowNoWipe,
        HideNoWipe
    }

    public static class AVDockPanelSlider
    {
        /// <summary>
        /// Uses a speed of 1.5.
        /// </summary>
        public static void Slide(AVDockPanelSliderEffect sliderEffect, AVDockPanel dockPanel)
        {
            Slide(sliderEffect, 1.5f, dockPanel);
        }

        /// <summary>
        /// Show and ShowNoWipe take the same path below, as do Hide and HideNoWipe.
        /// </summary>
        public static void Slide(AVDockPanelSliderEffect sliderEffect, float speed, AVDockPanel dockPanel)
        {
            // Nothing happens while Sliding, while pinned, on Show or ShowNoWipe with RestoreSize
            // 0, or on Show or ShowNoWipe of a panel that is already visible.
            if (!dockPanel.Sliding)
                if (((sliderEffect != AVDockPanelSliderEffect.Show && sliderEffect != AVDockPanelSliderEffect.ShowNoWipe) || dockPanel.RestoreSize != 0)
                    && !dockPanel.PinButton.Checked && !((sliderEffect == AVDockPanelSliderEffect.Show || sliderEffect == AVDockPanelSliderEffect.ShowNoWipe) && dockPanel.Visible))
                {
                    // Enabled and Sliding are reset only after the steps succeed; if one throws,
                    // Sliding stays true and later calls return without acting, though
                    // ResumeLayout still runs.
                    dockPanel.Enabled = false;
                    dockPanel.Sliding = true;

                    dockPanel.SuspendLayout();
                    try
                    {
                        if (dockPanel.Dock == DockStyle.Left || dockPanel.Dock == DockStyle.Right)
                        {
                            if (sliderEffect == AVDockPanelSliderEffect.Hide || sliderEffect == AVDockPanelSliderEffect.HideNoWipe)
                            {
                                // Example: hiding a 200-pixel-wide panel stores 200, and the next
                                // Show restores that width.
                                dockPanel.RestoreSize = dockPanel.Width;
                                dockPanel.Visible = false;
                            }
                            else
                            {
                                dockPanel.Width = 0;
                                dockPanel.Visible = true;
                                int i = 0;
                                // Finds the first child with the same Dock; the panel itself
                                // always matches, so i is at most its own index.
                                for (int j = 0; j <= dockPanel.Parent.Controls.Count - 1; j++)
                                {
                                    if (dockPanel.Parent.Controls[j].Dock == dockPanel.Dock)
                                    {
                                        i = j;
                                        break;
                                    }
                                }

                                // Moves the panel ahead of every same-Dock sibling in the parent's
                                // control order; for controls [Fill, Left A, panel], i is 1.
                                dockPanel.Parent.Controls.SetChildIndex(dockPanel, i);

                                dockPanel.Width = dockPanel.RestoreSize;
                            }
                        }
                        else
                        {
                            if (sliderEffect == AVDockPanelSliderEffect.Hide || sliderEffect == AVDockPanelSliderEffect.HideNoWipe)
                            {
                                dockPanel.RestoreSize = dockPanel.Height;
                                dockPanel.Visible = false;
                            }
                            else
                            {
                                dockPanel.Height = 0;
                                dockPanel.Visible = true;
                                // BringToFront moves the panel to index 0 of its parent's
                                // controls.
                                dockPanel.BringToFront();

                                dockPanel.Height = dockPanel.RestoreSize;
                            }
                        }
                        dockPanel.Enabled = true;
                        dockPanel.Sliding = false;
                    }
                    finally
                    {
                        dockPanel.ResumeLayout();
                    }
                }
        }
    }
}
