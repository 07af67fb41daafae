/*
 * Order settings held in memory, read from the "ORDERSETTINGS" global settings section when the
 * object is constructed and on each RefreshSetting call. If the section is missing, the field
 * defaults stay.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer {

  public class OrderSetting {
    BusinessCore _BusinessCore;



    public OrderSetting(BusinessCore inBusinessCore) {
      _BusinessCore = inBusinessCore;
      // Fields are loaded during construction, so a missing entry can make the constructor throw.
      RefreshSetting();
    }

    // PreOrderByNotInStore
    bool _PreOrderByNotInStoreEnabled = false;

    public bool PreOrderByNotInStoreEnabled {
      get {
        return _PreOrderByNotInStoreEnabled;
      }
    }

    // PreOrderByPreparing
    bool _PreOrderByPreparingEnabled = false;

    public bool PreOrderByPreparingEnabled {
      get {
        return _PreOrderByPreparingEnabled;
      }
    }

    // PaymentFreeByDelivery
    bool _PaymentFreeByDelivery;


    public bool PaymentFreeByDelivery {
      get { return _PaymentFreeByDelivery; }
      set { _PaymentFreeByDelivery = value; }
    }


    // User fields

    string _UserField1;
    string _UserField2;
    string _UserField3;

    public string UserField1 {
      get { return _UserField1; }
      set { _UserField1 = value; }
    }

    public string UserField2 {
      get { return _UserField2; }
      set { _UserField2 = value; }
    }

    public string UserField3 {
      get { return _UserField3; }
      set { _UserField3 = value; }
    }

    // DocumentNumberMasc
    string _DocumentNumberMasc = "{0}{1}{2}";

    public void RefreshSetting() {
      GlobalSettSection gsec = _BusinessCore.GetGlobalSettSection("ORDERSETTINGS");
      if (gsec != null) {
        // Direct casts: a null string entry becomes null, but a null or differently typed int or
        // bool entry makes the cast throw.
        _DocumentNumberMasc = (string)gsec.FindValue("GENERAL", "DocumentNumberMasc");
        _ExpiratonTime = (int)gsec.FindValue("GENERAL", "EXPIRATIONTIME");
        _PreOrderByNotInStoreEnabled = (bool)gsec.FindValue("PREORDER", "NOTINSTORE");
        _PreOrderByPreparingEnabled = (bool)gsec.FindValue("PREORDER", "PREPARING");

        _UserField1 = (string)gsec.FindValue("GENERAL", "UserField1");
        _UserField2 = (string)gsec.FindValue("GENERAL", "UserField2");
        _UserField3 = (string)gsec.FindValue("GENERAL", "UserField3");

        // Only this entry is type-checked. If it is missing or not a bool, the previous value is
        // kept.
        object pfb = gsec.FindValue("GENERAL", "PAYMENTFREEBYDELIVERY");
        if (pfb is Boolean)
            _PaymentFreeByDelivery = (bool)pfb;

      }
    }

    public string DocumentNumberMasc {
      get {
        return _DocumentNumberMasc;
      }
      set {
        _DocumentNumberMasc = value;
      }
    }

    /// <summary>
    /// Stays 0 until RefreshSetting reads EXPIRATIONTIME.
    /// </summary>
    int _ExpiratonTime = 0;

    public int ExpiratonTime {
      get {
        return _ExpiratonTime;
      }
      set {
        _ExpiratonTime = value;
      }
    }
  }
}
