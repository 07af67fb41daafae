/*
 * Groups the five property submodules behind properties that create each one on first access,
 * passing the shared MicroCore module to its constructor, and reuse that instance afterwards.
 * ReleaseSubModuls clears all five references, so the next access to any property builds a new
 * submodule.
 */
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Catalogue.Properties;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.MicroCore.Catalogue {
	public class PropertiesModule : BaseModule {

		// Private Attributes

		private Properties.PropertyModule _Property;
		private Properties.PropertyBaseModule _PropertyBase;
		private Properties.PropertyBasicRequestsModule _PropertyBasicRequests;
		private Properties.PropertyGroupModule _PropertyGroup;
		private Properties.PropertyTextValueModule _PropertyTextValue;

		public PropertyModule Property {
			get {
				// No submodule is built until its property is read, and the same instance comes
				// back on every later read until it is released.
				if(_Property == null)
					_Property = new PropertyModule(this._MicroCore);
				return _Property;
			}
		}

		public PropertyBaseModule PropertyBase {
			get {
				if(_PropertyBase == null)
					_PropertyBase = new PropertyBaseModule(this._MicroCore);
				return _PropertyBase;
			}
		}

		public PropertyBasicRequestsModule PropertyBasicRequests {
			get {
				if(_PropertyBasicRequests == null)
					_PropertyBasicRequests = new PropertyBasicRequestsModule(this._MicroCore);
				return _PropertyBasicRequests;
			}
		}

		public PropertyGroupModule PropertyGroup {
			get {
				if(_PropertyGroup == null)
					_PropertyGroup = new PropertyGroupModule(this._MicroCore);
				return _PropertyGroup;
			}
		}

		public PropertyTextValueModule PropertyTextValue {
			get {
				if(_PropertyTextValue == null)
					_PropertyTextValue = new PropertyTextValueModule(this._MicroCore);
				return _PropertyTextValue;
			}
		}

		// Constructor

		public PropertiesModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule) {}

		// Public Methods

		public void ReleaseSubModuls() {
			// Callers that kept a reference to a released submodule still hold the old instance;
			// only later property reads get a new one.
			if(_Property != null) _Property = null;
			if(_PropertyBase != null) _PropertyBase = null;
			if(_PropertyBasicRequests != null) _PropertyBasicRequests = null;
			if(_PropertyGroup != null) _PropertyGroup = null;
			if(_PropertyTextValue != null) _PropertyTextValue = null;
		}
	}
}
