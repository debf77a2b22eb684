namespace Loan
{
	/// <summary>
	/// Summary description for LnIntSlabItem.
	/// </summary>
	
	public class LnIntSlabItem
	{
		/// <summary>
		/// Returns only the slab items under the fixed loan parent id "#ISLBLOAN".
		/// </summary>
		public System.Data.DataSet getLNIntSlabItemList()
		{
			Loan.DAL.LnIntSlabItemDB lnitemDB=new Loan.DAL.LnIntSlabItemDB();
			return lnitemDB.getIntSlabItemListByParentID("#ISLBLOAN");			
		}
	}
}
