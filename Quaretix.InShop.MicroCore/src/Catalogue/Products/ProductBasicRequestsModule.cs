using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Catalogue.Products;



namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
	/// <summary>
	/// Obsluha formularove definice (DF).
	/// </summary>
	public class ProductBasicRequestsModule : BaseModule
	{
		/// <summary>
		/// Request helpers here all return 0; only the delete request calls other modules.
		/// </summary>
		public ProductBasicRequestsModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}

		#region CreateProductSupplyFCID
		private int CreateProductSupplyFCID(ref int outFunctionClassID)
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region CreateProductLogEntry
		private int CreateProductLogEntry(int inpProductID,
										string inpRefusalReason,
										int inpSessionID,
										ref LoggedRequest outLoggedRequest)
		{
			int Result = 0;
			return Result;
		}
		#endregion

		#region UpdateProductRequest
		private int UpdateProductRequest(ProductData inpProductData)
		{
			int Result = 0;
			return Result;
		}

		private int UpdateProductSupplyFCID()
		{
			int Result = 0;
			return Result;
		}

		private int UpdateProductSupplyRT()
		{
			int Result = 0;
			return Result;
		}

		private int UpdateProductLogEntry()
		{
			int Result = 0;
			return Result;
		}
		#endregion

		#region DeleteProductRequest
		private int DeleteProductRequest(int inpProductID, int inpSessionID, ref string outAcceptInfo, ref string outRefusalReason)
		{
			// <vystupy procedury>
			short RightType = 0;
			int FunctionClassID = 0;
			short Right = 0;
			int ISObjectID = 0;

			// ukládaný radek (podle generátora radků)
			 LoggedRequest LoggedRequest = new LoggedRequest();

			// Result stays 0 whatever the rights check or deletion does.
			int Result = 0;

			
			// vyčtení ISObjectID
			this._MicroCore.Catalogue.Products.ProductIDReading.ReadProductISObjectID(
							inpProductID, ref ISObjectID);
			
			// vyčtení identifikátoru třídy funkcí, RightType a Right z pohledu a procedury
			DeleteProductSupplyFCID(ref FunctionClassID);
			DeleteProductSupplyRT(ref RightType);


			_MicroCore.Users.Rights.RightsChecking.CheckRights(
				FunctionClassID,
				ISObjectID,
				RightType,
				inpSessionID,
				ref outRefusalReason,
				ref Right);

			
			// Records are deleted only when the check sets Right to 1; otherwise only the log
			// entry is written.
			if (Right == 1)
			{
				// smazání záznamů
				this._MicroCore.Catalogue.Products.ProductBasicOps.DeleteProductData(inpProductID);

				// vyčtení akceptačního kódu (kódu technologické operace)
				DeleteProductSupplyAI(ref outAcceptInfo);
			}

			// zapsání technologického záznamu
			DeleteProductLogEntry(outAcceptInfo, inpProductID,
									outRefusalReason, ref LoggedRequest);
		

			// The logged request is stored even when deletion was refused.
			this._MicroCore.LoggedRequest.StoreLoggedRequestData(LoggedRequest);


			return Result;
		}

		#region DeleteProductSupplyFCID
		/// <summary>
		/// Read value for function class.
		/// </summary>
		/// <returns></returns>
		private int DeleteProductSupplyFCID(ref int outFunctionClassID)
		{
			int Result = 0;

			return Result;
		}
		#endregion DeleteProductSupplyFCID

		#region DeleteProductSupplyRT
		/// <summary>
		/// Read value for right type by FunctionClassID.
		/// </summary>
		/// <returns></returns>
		private int DeleteProductSupplyRT(ref short outRightType)
		{
			int Result = 0;

			return Result;
		}
		#endregion DeleteProductSupplyRT

		#region DeleteProductSupplyAI
		/// <summary>
		/// Read store procedures result - Accept Information field.
		/// </summary>
		/// <param name="outAcceptInfo"></param>
		/// <returns></returns>
		private int DeleteProductSupplyAI(ref string outAcceptInfo)
		{
			int Result = 0;

			return Result;
		}
		#endregion DeleteProductSupplyAI

		#region DeleteProductLogEntry
		/// <summary>
		/// Write entry about request to [system generator table]
		/// (logging).
		/// </summary>
		/// <param name="inpAcceptInfo"></param>
		/// <param name="inpProductID"></param>
		/// <param name="inpRefusalReason"></param>
		/// <param name="outLoggedRequest"></param>
		/// <returns></returns>
		private int DeleteProductLogEntry(string inpAcceptInfo,
												int inpProductID,
												string inpRefusalReason,
												ref LoggedRequest outLoggedRequest)
		{
			int Result = 0;

			return Result;
		}
		#endregion
		#endregion
	}
}
