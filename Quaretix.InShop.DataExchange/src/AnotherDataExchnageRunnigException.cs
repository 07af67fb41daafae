/*
 * Exception that carries who runs another data exchange: exchanger ID, external IP, computer ID
 * and name, and user name, all held in readonly public fields set by the longer constructor.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
    public class AnotherDataExchnageRunnigException : Exception
    {
        public readonly string ExchangerID;
        public readonly string ClientExternalIP;
        public readonly string ClientComputerID;
        public readonly string ClientComputerName;
        public readonly string ClientUserName;

        /// <summary>
        /// With only a message, every identifying field stays null.
        /// </summary>
        public AnotherDataExchnageRunnigException(string Message) : base(Message) { }

        public AnotherDataExchnageRunnigException(string Message, string ExchangerID, string ClientExternalIP, string ClientComputerID, string ClientComputerName, string ClientUserName) : base(Message)
        {
            this.ExchangerID = ExchangerID;
            this.ClientExternalIP = ClientExternalIP;
            this.ClientComputerID = ClientComputerID;
            this.ClientComputerName = ClientComputerName;
            this.ClientUserName = ClientUserName;
        }

    };  
}
