/*
 * Exception types used for encryption failures, such as an empty password, all derived from one
 * common base exception.
 */
using System;

namespace Quaretix.InShop.BusinessLayer
{
	public class EncryptionException : Exception
	{
        public EncryptionException()
			: base()
		{
		}
	}

	public class EEmptyPassword : EncryptionException
	{
		public EEmptyPassword() : base()
		{}
	}

	public class EMerchantCannotEncrypt : EncryptionException
	{
        public EMerchantCannotEncrypt()
            : base()
		{
		}
	}
}
