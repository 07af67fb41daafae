/*
 * Groups the four rights submodules behind properties that build each one on first access with the
 * shared MicroCore module and reuse it afterwards; ReleaseSubModuls drops all four, so later
 * accesses build fresh instances.
 */
using System.Data.SqlClient;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.MicroCore.Users.Rights;

namespace Quaretix.InShop.MicroCore.Users {
	public class RightsModule : BaseModule {
		// Private Attributes

		private Rights.FunctionClassModule _FunctionClass;
		private Rights.RightsCheckingModule _RightsChecking;
		private Rights.RightsToISObjectModule _RightsToISObject;
		private Rights.RightsHolderModule _RightsHolder;

		public FunctionClassModule FunctionClass {
			get {
				// Nothing is constructed until a property is first read, and the same instance is
				// returned on each later read until it is released.
				if(_FunctionClass == null)
					_FunctionClass = new FunctionClassModule(this._MicroCore);
				return _FunctionClass;
			}
		}

		public RightsCheckingModule RightsChecking {
			get {
				if(_RightsChecking == null)
					_RightsChecking = new RightsCheckingModule(this._MicroCore);
				return _RightsChecking;
			}
		}

		public RightsToISObjectModule RightsToISObject {
			get {
				if(_RightsToISObject == null)
					_RightsToISObject = new RightsToISObjectModule(this._MicroCore);
				return _RightsToISObject;
			}
		}

		public RightsHolderModule RightsHolder {
			get {
				if(_RightsHolder == null)
					_RightsHolder = new RightsHolderModule(this._MicroCore);
				return _RightsHolder;
			}
		}

		// Constructor

		public RightsModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		// Public Methods

		public void ReleaseSubModuls() {
			// The null checks do not change the outcome, since each field ends null either way;
			// callers still holding an old submodule keep using it.
			if(_FunctionClass != null) _FunctionClass = null;
			if(_RightsChecking != null) _RightsChecking = null;
			if(_RightsToISObject != null) _RightsToISObject = null;
			if(_RightsHolder != null) _RightsHolder = null;
		}
	}
}
