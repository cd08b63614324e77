/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clProfileManagerDefs
 * 
 *	Description:	Data structures of the saved profile
 *
---------------------------------------------------------------------------------------*/
public class clProfileManagerDefs
{
	/// <summary>
	/// Shop state: the star balance, which products are owned (clGameDefs.cNUMBER_PRODUCTS
	/// entries) and the product in use.
	/// </summary>
	public struct stShop
	{
		public int pTokens;
		public bool[] pProduct;
		public int pIndex;
	}
}
