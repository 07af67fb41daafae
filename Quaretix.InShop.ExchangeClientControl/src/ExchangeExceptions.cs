using System;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Výměna dat nejde spustit, protože v tomto programu už jedna běží.
    /// </summary>
    public class ELocalExchangeRunning : Exception
    {
        public ELocalExchangeRunning(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Výměna dat nejde spustit, protože nad stejnými daty běží výměna jiného klienta (RunActionAsync).
    /// </summary>
    public class ERemoteExchangeRunning : Exception
    {
        public ERemoteExchangeRunning(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Chyba výsledku výměny, která nebyla spuštěna pro porušení licenčních omezení (EnumFinishState.BROKEN_LICENCE).
    /// </summary>
    public class LicenceBrokenException : Exception
    {
        public LicenceBrokenException(string message) : base(message)
        {
        }
    }
}
