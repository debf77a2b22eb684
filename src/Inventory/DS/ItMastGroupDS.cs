using System.Data;

namespace Inventory.DS
{
	/// <summary>A group of pledge-loan items: a row of the item master (ItMast) of Type 5, and the shared log table.</summary>
	public class ItMastGroupDS : DataSet
	{
		public ItMastGroupDS()
		{
			Tables.Add(ItMastItemDS.itMast(5));
			Tables.Add(new Common.Schema().logmast());
		}
	}
}
