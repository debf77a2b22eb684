using System;
using System.Data;

namespace Inventory.DS
{
	/// <summary>
	/// An item of the item master (ItMast, Type 6 for the pledge-loan items), its units (ItUnit),
	/// its trade settings (TradeItConfig) and the shared log table.
	/// </summary>
	public class ItMastItemDS : DataSet
	{
		public ItMastItemDS()
		{
			Tables.Add(itMast(6));
			DataTable itUnit = table("ItUnit", "UnitId");
			itUnit.Columns.Add("ConvQty", typeof(decimal)).DefaultValue = 1m;
			Tables.Add(itUnit);
			Tables.Add(table("TradeItConfig"));
			Tables.Add(new Common.Schema().logmast());
		}

		/// <summary>The ItMast layout: items and groups of items alike, told apart by Type.</summary>
		internal static DataTable itMast(short type)
		{
			DataTable itMast = table("ItMast", "LocID", "PhID", "CitCode", "ItName", "ItAliasName", "ItParentId", "UnitId", "BasicUnitId", "RackId");
			itMast.Columns.Add("EDt", typeof(DateTime));
			itMast.Columns.Add("Type", typeof(short)).DefaultValue = type;
			itMast.Columns.Add("ConvQty", typeof(decimal)).DefaultValue = 1m;
			return itMast;
		}

		/// <summary>A table keyed on its name + "Id", with R and T (0) and the text columns, ItMastId among them.</summary>
		internal static DataTable table(string tableName, params string[] textColumns)
		{
			DataTable table = new DataTable(tableName);
			table.PrimaryKey = new DataColumn[] { table.Columns.Add(tableName + "Id", typeof(string)) };
			table.Columns.Add("R", typeof(short)).DefaultValue = (short)0;
			table.Columns.Add("T", typeof(short)).DefaultValue = (short)0;
			if (tableName != "ItMast")
				table.Columns.Add("ItMastId", typeof(string));
			foreach (string column in textColumns)
				table.Columns.Add(column, typeof(string));
			return table;
		}
	}
}
