namespace DataTransfer.testinshop20 {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class SendInfoMailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;

    internal SendInfoMailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }

    public Quaretix.InShop.DataTransfer.RequestResult Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((Quaretix.InShop.DataTransfer.RequestResult)(this.results[0]));
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class UpgradeDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;

    internal UpgradeDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }

    public Quaretix.InShop.DataTransfer.RequestResult Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((Quaretix.InShop.DataTransfer.RequestResult)(this.results[0]));
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class GetModuleStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;

    internal GetModuleStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }

    public Quaretix.InShop.DataTransfer.ModuleStatus Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((Quaretix.InShop.DataTransfer.ModuleStatus)(this.results[0]));
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class CompleteInfoMailSendingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;

    internal CompleteInfoMailSendingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }

    public Quaretix.InShop.DataTransfer.RequestResult Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((Quaretix.InShop.DataTransfer.RequestResult)(this.results[0]));
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class ImportDataAsynchronouslyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;

    internal ImportDataAsynchronouslyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }

    public string Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((string)(this.results[0]));
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class GetAsyncActionStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;

    internal GetAsyncActionStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }

    public Quaretix.InShop.DataTransfer.AsyncActionState Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((Quaretix.InShop.DataTransfer.AsyncActionState)(this.results[0]));
      }
    }
  }
}
