/*
 * Loads employee names by id and the bank details a direct debit run prenoted. Employee.LoadByID
 * records in IsLoaded whether the id exists, so callers can test that flag instead of the result.
 * IdentityBankingCollection clears itself and then refills from IdentityBanking joined to
 * Identity. Each row gets a new Identity carrying the holder's first and last name.
 */
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Resources
{
	/// <summary>An employee, by id.</summary>
	public class Employee : IEmployee
	{
		public string EmployeeID { get; set; }
		public string Name { get; private set; }
		public bool IsLoaded { get; private set; }

		public Result LoadByID()
		{
			DataTable table = Database.Query("SELECT Name FROM Employee WHERE EmployeeID = @p0", EmployeeID);
			// IsLoaded is set before the early return, so a failed lookup leaves it false even
			// after an earlier success.
			IsLoaded = table.Rows.Count > 0;
			if (!IsLoaded)
			{
				return Result.NoDataFound;
			}
			Name = Converter.CastToString(table.Rows[0][0]);
			return Result.Success;
		}
	}

	/// <summary>A person or company that holds accounts.</summary>
	public class Identity : IIdentity
	{
		public string FirstName { get; set; }
		public string LastName { get; set; }
	}

	/// <summary>The bank details of an identity.</summary>
	public class IdentityBanking : IIdentityBanking
	{
		public int IdentityBankingKey { get; set; }
		public IIdentity Identity { get; set; }
		public string Bank { get; set; }
		public string BankBranch { get; set; }
		public string NameOnAccount { get; set; }
		public string BankAccountNumber { get; set; }
	}

	public class IdentityBankingCollection : List<IdentityBanking>, IIdentityBankingCollection
	{
		/// <summary>The bank accounts a direct debit run prenoted.</summary>
		public Result LoadDirectDebitPrenoteAccounts(int p_iDirectDebitRunKey)
		{
			Clear();
			// The inner join drops bank rows that have no matching identity; rows come in key
			// order.
			foreach (DataRow row in Database.Query("SELECT IdentityBanking.*, Identity.FirstName, Identity.LastName FROM IdentityBanking " +
				"JOIN Identity ON Identity.IdentityKey = IdentityBanking.IdentityKey WHERE PrenoteDirectDebitRunKey = @p0 ORDER BY IdentityBankingKey", p_iDirectDebitRunKey).Rows)
			{
				Add(new IdentityBanking
				{
					IdentityBankingKey = Converter.CastToInt(row["IdentityBankingKey"]),
					Identity = new Identity { FirstName = Converter.CastToString(row["FirstName"]), LastName = Converter.CastToString(row["LastName"]) },
					Bank = Converter.CastToString(row["Bank"]),
					BankBranch = Converter.CastToString(row["BankBranch"]),
					NameOnAccount = Converter.CastToString(row["NameOnAccount"]),
					BankAccountNumber = Converter.CastToString(row["BankAccountNumber"])
				});
			}
			// No prenoted accounts still gives Success with an empty list.
			return Result.Success;
		}
	}
}
