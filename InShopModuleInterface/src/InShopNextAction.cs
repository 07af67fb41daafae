namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Description of what action should be performed as the next.
	/// </summary>
	public class InShopNextAction
	{
		/// <summary>
		/// An empty name is the default when the parameterless constructor is used.
		/// </summary>
		private string nextActionName = string.Empty;
		private InShopModuleParametersTable parameters = null;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public InShopNextAction()
		{ }

		/// <summary>
		/// Constructor that sets both params.
		/// </summary>
		public InShopNextAction(string actName, InShopModuleParametersTable pars)
		{
			// Both values are stored as given; a null parameter table is kept as null.
			this.nextActionName = actName;
			this.parameters = pars;
		}

		#region getters and setters

		public string NextActionName
		{
			get { return nextActionName; }
			set { nextActionName = value; }
		}

		public InShopModuleParametersTable Parameters
		{
			get { return parameters; }
			set { parameters = value; }
		}
		#endregion getters and setters
	}
}
