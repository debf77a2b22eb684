using System;
using System.Data;
using Common;

namespace BusinessRules
{
	/// <summary>
	/// The product slabs: a slab set (PrdSlabTr) of a type (PrdSlabTypeId) in use from its date
	/// Dt, and its slabs (PrdSlabTrDet, read through PrdSlabTrDetALL) in SlNo order. A slab
	/// reaches up to UptoValue: an amount, or a period in IntwlPrdtype units (1 months, 2 days,
	/// else years), and has its asset class (PrdSlSubType) and provision percentages.
	/// </summary>
	public class PrdSlabTr
	{
		/// <summary>The slab set of the type in use on the date: the latest one from before it.</summary>
		public DataSet getTopPrdSlabTrList(string prdSlabTypeID, string date)
		{
			return BusinessHelper.readDataSet("SELECT TOP 1 * FROM PrdSlabTr WHERE R = 0 AND PrdSlabTypeId = @prdSlabTypeId AND Dt <= @dt ORDER BY Dt DESC",
				"@prdSlabTypeId", prdSlabTypeID, "@dt", DateTime.Parse(date));
		}

		/// <summary>The slab sets of the condition (on PrdSlabTr.*).</summary>
		public DataSet getPrdSlabTrList(string condition)
		{
			return BusinessHelper.readDataSet("SELECT * FROM PrdSlabTr WHERE R = 0 AND " + condition);
		}

		/// <summary>The slabs of the condition (on PrdSlabTr.* and PrdSlabTrDetALL.*).</summary>
		public DataSet getPrdSlabTrDetListBycondi(string condition)
		{
			return BusinessHelper.readDataSet("SELECT PrdSlabTrDetALL.* FROM PrdSlabTr INNER JOIN PrdSlabTrDetALL ON PrdSlabTrDetALL.PrdSlabTrId = PrdSlabTr.PrdSlabTrId"
				+ " WHERE PrdSlabTr.R = 0 AND " + condition + " ORDER BY PrdSlabTrDetALL.SlNo");
		}

		/// <summary>The first slab of the set that reaches the amount; no row when none does.</summary>
		public DataSet getAmountSlab(string prdSlabTrID, decimal amount)
		{
			return BusinessHelper.readDataSet("SELECT TOP 1 * FROM PrdSlabTrDetALL WHERE PrdSlabTrId = @prdSlabTrId AND UptoValue >= @amount ORDER BY SlNo",
				"@prdSlabTrId", prdSlabTrID, "@amount", amount);
		}

		/// <summary>The first slab of the set whose period, counted from fromDate, reaches toDate; no row when none does.</summary>
		public DataSet getPeriodSlab(string prdSlabTrID, string fromDate, string toDate)
		{
			DataSet ds = BusinessHelper.readDataSet("SELECT * FROM PrdSlabTrDetALL WHERE PrdSlabTrId = @prdSlabTrId ORDER BY SlNo", "@prdSlabTrId", prdSlabTrID);
			DateTime from = DateTime.Parse(fromDate), to = DateTime.Parse(toDate);
			DataRow slab = null;
			foreach (DataRow row in ds.Tables[0].Select())
			{
				if (slab == null && Utility.getNextInterwalDate(from, Convert.ToInt32(row["UptoValue"]), Convert.ToInt32(row["IntwlPrdtype"])) >= to)
					slab = row;
				else
					ds.Tables[0].Rows.Remove(row);
			}
			return ds;
		}
	}
}
