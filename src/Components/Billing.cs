/*
 * Loads billing records for the direct debit screens through Database.Query with positional @p0
 * and @p1 parameters, converting each column with Converter and each date with
 * DirectDebitRun.DateOf. Single records fill themselves from their key and report NoDataFound when
 * no row matches. Collections clear themselves before each load, so reloading replaces rows
 * instead of appending. Bill types and bill runs with key 1 or lower are skipped, so those rows
 * never reach a screen. The bill list takes an order set beforehand with SetOrderBy, and the
 * payment list takes a filter built by the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>A bill type (its name, e.g. "Monthly", and its status).</summary>
	public class BillType : IBillType
	{
		/// <summary>
		/// Starts at the platform's default string, so an unloaded bill type never holds null.
		/// </summary>
		private string m_sBillType = NullDefault.StringDefault;

		public int BillTypeKey { get; set; }
		/// <summary>
		/// A C# member cannot share its enclosing type's name, so the name is exposed only through
		/// IBillType and backed by this field, which FromRow and LoadByKey set directly.
		/// </summary>
		string IBillType.BillType { get { return m_sBillType; } set { m_sBillType = value; } }
		public string Status { get; set; }

		public Result LoadByKey()
		{
			// When no row matches, the fields keep their previous values and only the result tells
			// the caller.
			DataTable table = Database.Query("SELECT BillType, Status FROM BillType WHERE BillTypeKey = @p0", BillTypeKey);
			if (table.Rows.Count == 0)
			{
				return Result.NoDataFound;
			}
			m_sBillType = Converter.CastToString(table.Rows[0]["BillType"]);
			Status = Converter.CastToString(table.Rows[0]["Status"]);
			return Result.Success;
		}

		internal static BillType FromRow(DataRow p_Row)
		{
			BillType objBillType = new BillType { BillTypeKey = Converter.CastToInt(p_Row["BillTypeKey"]), Status = Converter.CastToString(p_Row["Status"]) };
			objBillType.m_sBillType = Converter.CastToString(p_Row["BillType"]);
			return objBillType;
		}
	}

	/// <summary>The bill types of a name and status.</summary>
	public class BillTypeCollection : List<BillType>, IBillTypeCollection
	{
		IBillType IBillTypeCollection.this[int p_iIndex] { get { return this[p_iIndex]; } }

		/// <summary>
		/// Matching ignores case on both the trimmed name and the status, so " monthly" with
		/// "ACTIVE" finds a row stored as Monthly and Active. Key 1 is never returned. p_sBillType
		/// must not be null, since Trim is called on it.
		/// </summary>
		public Result LoadBillTypes(string p_sBillType, string p_sStatus)
		{
			Clear();
			AddRange(Database.Query("SELECT * FROM BillType WHERE BillTypeKey > 1 AND UPPER(BillType) = UPPER(@p0) AND UPPER(Status) = UPPER(@p1)", p_sBillType.Trim(), p_sStatus)
				.Rows.Cast<DataRow>().Select(BillType.FromRow));
			// An empty list is reported as NoDataFound so callers can reject an unknown bill type.
			return Count == 0 ? Result.NoDataFound : Result.Success;
		}
	}

	/// <summary>A bill run: the bills of a bill type and cycle made on a date.</summary>
	public class BillRun : IBillRun
	{
		public int BillRunKey { get; set; }
		public int BillTypeKey { get; private set; }
		public string CycleCode { get; private set; }
		public DateTime RunDate { get; private set; }

		public Result LoadByKey()
		{
			// The key > 1 condition makes keys of 1 or lower load as NoDataFound even when such a
			// row exists.
			DataTable table = Database.Query("SELECT * FROM BillRun WHERE BillRunKey = @p0 AND BillRunKey > 1", BillRunKey);
			if (table.Rows.Count == 0)
			{
				return Result.NoDataFound;
			}
			BillTypeKey = Converter.CastToInt(table.Rows[0]["BillTypeKey"]);
			CycleCode = Converter.CastToString(table.Rows[0]["CycleCode"]);
			RunDate = DirectDebitRun.DateOf(table.Rows[0]["RunDate"]);
			return Result.Success;
		}
	}

	/// <summary>A billing cycle, by its code.</summary>
	public class Cycle : ICycle
	{
		public string Code { get; set; }
		public string Description { get; private set; }

		public Result LoadByKey()
		{
			// The code is trimmed before lookup, so " Q1 " finds Q1.
			DataTable table = Database.Query("SELECT Description FROM Cycle WHERE Code = @p0", Converter.CastToString(Code).Trim());
			if (table.Rows.Count == 0)
			{
				return Result.NoDataFound;
			}
			// Only the first column, Description, is selected, so it is read by position.
			Description = Converter.CastToString(table.Rows[0][0]);
			return Result.Success;
		}
	}

	/// <summary>A bill of an account.</summary>
	public class Bill
	{
		public int BillKey { get; set; }
		public int AccountKey { get; set; }
		public string Account { get; set; }
		public string BillType { get; set; }
		public DateTime BillDate { get; set; }
		public decimal Amount { get; set; }
		public bool IsPaid { get; set; }
	}

	/// <summary>The bills of a direct debit run, in the order set.</summary>
	public class BillCollection : List<Bill>, IBillCollection
	{
		/// <summary>
		/// Holds the ORDER BY clause, with its leading space, that Load appends; it stays empty
		/// until SetOrderBy sets it.
		/// </summary>
		private string m_sOrderBy = NullDefault.StringDefault;

		public int DirectDebitRun { get; set; }

		/// <summary>Orders by fields (Account, BillType, BillKey) each followed by its direction.</summary>
		public Result SetOrderBy(params object[] p_arrFieldsAndDirections)
		{
			List<string> orders = new List<string>();
			for (int i = 0; i + 1 < p_arrFieldsAndDirections.Length; i += 2)
			{
				orders.Add(p_arrFieldsAndDirections[i] + ((OrderByDirection)p_arrFieldsAndDirections[i + 1] == OrderByDirection.Ascending ? " ASC" : " DESC"));
			}
			m_sOrderBy = orders.Count > 0 ? " ORDER BY " + string.Join(", ", orders) : NullDefault.StringDefault;
			return Result.Success;
		}

		public Result Load()
		{
			Clear();
			// Left joins keep a bill listed with an empty account or bill type name when its
			// account or type row is missing.
			foreach (DataRow row in Database.Query("SELECT Bill.BillKey, Bill.AccountKey, Account.Account, BillType.BillType, Bill.BillDate, Bill.Amount, Bill.IsPaid FROM Bill " +
				"LEFT JOIN Account ON Account.AccountKey = Bill.AccountKey LEFT JOIN BillType ON BillType.BillTypeKey = Bill.BillTypeKey WHERE Bill.DirectDebitRunKey = @p0" + m_sOrderBy, DirectDebitRun).Rows)
			{
				Add(new Bill
				{
					BillKey = Converter.CastToInt(row["BillKey"]),
					AccountKey = Converter.CastToInt(row["AccountKey"]),
					Account = Converter.CastToString(row["Account"]),
					BillType = Converter.CastToString(row["BillType"]),
					BillDate = Billing.DirectDebitRun.DateOf(row["BillDate"]),
					Amount = Convert.ToDecimal(Converter.CastToDouble(row["Amount"])),
					IsPaid = Converter.CastToInt(row["IsPaid"]) == 1
				});
			}
			// Success is returned even when the run has no bills, unlike the payment list.
			return Result.Success;
		}
	}

	/// <summary>A payment of an account, in a payment batch.</summary>
	public class Payment : IPayment
	{
		public int PaymentKey { get; set; }
		public int PaymentBatch { get; set; }
		public string Account { get; set; }
		public DateTime PaymentDate { get; set; }
		public decimal Amount { get; set; }
		public string Status { get; set; }
	}

	/// <summary>Payments chosen by operatives on their columns.</summary>
	public class PaymentCollection : List<Payment>, IPaymentCollection
	{
		/// <summary>
		/// List.Clear returns nothing, so the interface's Result-returning Clear is implemented
		/// explicitly around it.
		/// </summary>
		Result IPaymentCollection.Clear()
		{
			Clear();
			return Result.Success;
		}

		public Result Load(DBOperativeCollection p_objFilter)
		{
			Clear();
			List<object> args = new List<object>();
			// ToSql turns the operatives into the WHERE text and appends their values to args in
			// the order of the @p placeholders, so the list must be filled before it is converted
			// to an array.
			foreach (DataRow row in Database.Query("SELECT Payment.*, Account.Account FROM Payment LEFT JOIN Account ON Account.AccountKey = Payment.AccountKey WHERE "
				+ p_objFilter.ToSql(args) + " ORDER BY Payment.PaymentKey", args.ToArray()).Rows)
			{
				Add(new Payment
				{
					PaymentKey = Converter.CastToInt(row["PaymentKey"]),
					PaymentBatch = Converter.CastToInt(row["PaymentBatch"]),
					Account = Converter.CastToString(row["Account"]),
					PaymentDate = DirectDebitRun.DateOf(row["PaymentDate"]),
					Amount = Convert.ToDecimal(Converter.CastToDouble(row["Amount"])),
					Status = Converter.CastToString(row["Status"])
				});
			}
			// Finding no payments is reported as NoDataFound.
			return Count == 0 ? Result.NoDataFound : Result.Success;
		}
	}

	/// <summary>A batch of the payments a direct debit run made.</summary>
	public class PaymentBatch : IPaymentBatch
	{
		public int BatchKey { get; set; }
		public DateTime FromDateTime { get; set; }
		public string Number { get; set; }
		public decimal BatchAmount { get; set; }
		public int BatchCount { get; set; }
		public string PostStatus { get; set; }
	}

	/// <summary>The payment batches of a direct debit run.</summary>
	public class PaymentBatchCollection : List<PaymentBatch>, IPaymentBatchCollection
	{
		public int DirectDebitRun { get; set; }
		public string TablesProductFamily { get { return "Billing"; } }

		public Result Load()
		{
			Clear();
			// Batches come back in key order, and an empty result still returns Success.
			foreach (DataRow row in Database.Query("SELECT * FROM PaymentBatch WHERE DirectDebitRunKey = @p0 ORDER BY BatchKey", DirectDebitRun).Rows)
			{
				Add(new PaymentBatch
				{
					BatchKey = Converter.CastToInt(row["BatchKey"]),
					FromDateTime = Billing.DirectDebitRun.DateOf(row["FromDateTime"]),
					Number = Converter.CastToString(row["Number"]),
					BatchAmount = Convert.ToDecimal(Converter.CastToDouble(row["BatchAmount"])),
					BatchCount = Converter.CastToInt(row["BatchCount"]),
					PostStatus = Converter.CastToString(row["PostStatus"])
				});
			}
			return Result.Success;
		}
	}
}
