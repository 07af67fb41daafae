/*
 * Groups five submodules behind properties: ISObjectType, Nest, BaseModule, List and ISObject.
 * Each getter creates its module on first read and passes it `_MicroCore`, so every submodule
 * shares the parent MicroCoreModule. The instance is then cached in a private field until
 * ReleaseSubModuls clears it.
 */
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Saves many submodules using linking method.
	/// </summary>
	public class BasesModule : BaseModule
	{
		/// <summary>
		/// Null until the ISObjectType getter first runs, and null again after ReleaseSubModuls.
		/// </summary>
		private ISObjectTypeModule	_ISObjectType;
		public ISObjectTypeModule ISObjectType { get {
			if (_ISObjectType == null) _ISObjectType = new ISObjectTypeModule(_MicroCore);
			return _ISObjectType;
		}}
		
		private NestModule _Nest;
		/// <summary>
		/// This is a separate BaseModule instance, distinct from the BaseModule this class derives
		/// from.
		/// </summary>
		private BaseModule _BaseModule;
		private ListModule _List;
        private ISObjectModule _ISObject;

		public BaseModule BaseModule   { get {
            if (_BaseModule == null) _BaseModule = new BaseModule(_MicroCore);
		    return _BaseModule; }}
		public NestModule Nest { get {
            if (_Nest == null) _Nest = new NestModule(_MicroCore);
		    return _Nest;   }}
		public ListModule List { get {
            if (_List == null) _List = new ListModule(_MicroCore);
		    return _List;    }}
        public ISObjectModule ISObject
        {
            get
            {
                if (_ISObject == null) _ISObject = new ISObjectModule(_MicroCore);
                return _ISObject;
            }
        }

		/// <summary> Constructor </summary>
		/// <param name="inMicroCoreModule">
		///  Reference to Main(parent) module object.
		/// </param>
		public BasesModule( MicroCoreModule inMicroCoreModule)
		:	base( inMicroCoreModule )
		{	}

		/// <summary>
		/// Only drops the cached references; nothing is disposed. The next property read builds a
		/// fresh instance. The null checks do not change the outcome, since assigning null to a
		/// null field has no effect.
		/// </summary>
		public	void	ReleaseSubModuls()
		{
			if (this._ISObjectType != null)	this._ISObjectType	= null;
			if (this._Nest != null)         this._Nest   = null;
			if (this._List != null)         this._List   = null;
			if (this._ISObject != null)		this._ISObject	= null;

			// Cleared without a check, which ends in the same state as the guarded lines above.
			this._BaseModule = null;
		}

	}

}
