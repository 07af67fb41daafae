/*
 * A base user control for order-number settings panels. Assigning Infrastructure stores it and
 * then calls the virtual UpdateGUI, which subclasses can override to refresh their controls; here
 * it does nothing. DoDataChanged raises DataChanged unless DisabledEvents is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	public class OrderNumberBaseSettings : UserControl
	{
		private	DesignerInfrastructure	infrastructure;

		public OrderNumberBaseSettings()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// OrderNumberBaseSettings
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "OrderNumberBaseSettings";
			this.Size = new System.Drawing.Size(235, 123);
			this.ResumeLayout(false);

		}
		public DesignerInfrastructure Infrastructure
		{
			get
			{
				return infrastructure;
			}
			set
			{
				infrastructure = value;
				// Runs on every assignment, including an assignment of null.
				UpdateGUI();
			}
		}

		private System.ComponentModel.IContainer components = null;

		public virtual void UpdateGUI()
		{ 
		}

		private event EventHandler	m_DataChangedHandler;
		/// <summary>
		/// Add and remove swap the delegate with a compare-and-swap loop, retrying until no other
		/// thread has replaced it between the read and the write.
		/// </summary>
		public event EventHandler DataChanged
		{
			remove
			{
				EventHandler handler = m_DataChangedHandler;
				EventHandler comparand;
				do
				{
					comparand = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref m_DataChangedHandler, (EventHandler)System.Delegate.Remove(comparand, value), comparand);
				} while (handler != comparand);
			}
			add
			{
				EventHandler handler = m_DataChangedHandler;
				EventHandler comparand;
				do
				{
					comparand = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref m_DataChangedHandler, (EventHandler)System.Delegate.Combine(comparand, value), comparand);
				} while (handler != comparand);
			}
		}

		private bool m_DisabledEvents;
		public bool DisabledEvents
		{
			get
			{
				return m_DisabledEvents;
			}
			set
			{
				m_DisabledEvents = value;
			}
		}

		/// <summary>
		/// Nothing is raised while DisabledEvents is true or while no handler is subscribed.
		/// </summary>
		public void DoDataChanged()
		{
			if (m_DataChangedHandler != null && !DisabledEvents)
			{
				m_DataChangedHandler(this, new EventArgs());  
			}
		}

	}
}
