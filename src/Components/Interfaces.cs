using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.BatchProcessing;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>
	/// A direct debit run: the bills of a bill run (or bill type and cycle) debited from their accounts.
	/// </summary>
	public interface IDirectDebitRun : IComponent
	{
		int DirectDebitRunKey { get; set; }
		IBillType BillType { get; }
		IBillRun BillRun { get; }
		ICycle BillingCycle { get; }
		ISchedule Schedule { get; }
		bool IsLoaded { get; }
		bool CreateACHFile { get; set; }
		bool IsReRun { get; set; }
		DateTime StartDateTime { get; set; }
		DateTime ExtractThroughDate { get; set; }
		int NumberOfBills { get; }
		int NumberOfAccounts { get; }
		int PreNoteBankAccountCount { get; }
		decimal ACHEntryAmount { get; }
		string ACHOutputDirectory { get; }
		string ACHFileName { get; }

		Result LoadByKey();
		Result Clear();
		Result Update();
		Result UpdateDirectDebitRunSchedule();
		Result SetExtractThroughDate();
		Result ValidateBillType(ref bool p_bIsValid);
		Result ValidateDirectDebitRun(ref string p_sError, ref bool p_bIsValid);
		Result GetBillingBatchManagerConfigInfo(string p_sTaskXmlNode, ref Hashtable p_htConfig);
		Result CreateDirectDebitRun(Hashtable p_htConfig, ref string p_sResultMessage, ref bool p_bIsValid);
		Result HaltThisRun(ref string p_sMessage, ref bool p_bHalted);
		Result GetTotalTimeElapsed(ref DateTime p_dtCompletionTime, ref double p_dTotalMinutes);
		DataTable LoadUserExceptions();
		IBatchProcessingLogCollection LoadSystemExceptions();
	}

	/// <summary>All direct debit runs.</summary>
	public interface IDirectDebitRunCollection : IComponent
	{
		Result CheckBeforeAddDirectDebitRun(IDirectDebitRun p_objDirectDebitRun, ref bool p_bExists);
	}

	/// <summary>The kinds of work a direct debit run does.</summary>
	public enum DirectDebitRunActivityType { UnDefined, Initialize, DirectDebitBills, AchCreate, ReRun, Complete }

	/// <summary>One piece of work of a direct debit run, with its start and stop.</summary>
	public interface IDirectDebitRunActivity : IComponent
	{
		DirectDebitRunActivityType ActivityType { get; }
		DateTime StartDateTime { get; }
		DateTime StopDateTime { get; }
	}

	/// <summary>The activities of one direct debit run.</summary>
	public interface IDirectDebitRunActivityCollection : IComponent, IEnumerable
	{
		int DirectDebitRun { set; }
		Result Load();
	}

	public interface IBillType : IComponent
	{
		int BillTypeKey { get; set; }
		string BillType { get; set; }
		Result LoadByKey();
	}

	public interface IBillTypeCollection : IComponent
	{
		IBillType this[int p_iIndex] { get; }
		Result LoadBillTypes(string p_sBillType, string p_sStatus);
	}

	public interface IBillRun : IComponent
	{
		int BillRunKey { get; set; }
		Result LoadByKey();
	}

	public interface ICycle : IComponent
	{
		string Code { get; set; }
		Result LoadByKey();
	}

	/// <summary>The bills of a direct debit run.</summary>
	public interface IBillCollection : IComponent, IEnumerable
	{
		int DirectDebitRun { set; }
		Result SetOrderBy(params object[] p_arrFieldsAndDirections);
		Result Load();
	}

	public interface IPayment : IComponent { }

	public interface IPaymentCollection : IComponent, IEnumerable
	{
		Result Clear();
		Result Load(DBOperativeCollection p_objFilter);
	}

	public interface IPaymentBatch : IComponent
	{
		int BatchKey { get; }
		DateTime FromDateTime { get; }
		string Number { get; }
		decimal BatchAmount { get; }
		int BatchCount { get; }
		string PostStatus { get; }
	}

	/// <summary>The payment batches of a direct debit run.</summary>
	public interface IPaymentBatchCollection : IComponent, IEnumerable
	{
		int DirectDebitRun { set; }
		string TablesProductFamily { get; }
		Result Load();
	}

	/// <summary>
	/// The condition of a direct debit run task: what the batch manager runs and how far it got.
	/// </summary>
	[Serializable]
	public class DirectDebitRunTaskCondition
	{
		public int DirectDebitRunKey { get; set; }
		public int BillRunKey { get; set; }
		public int BillType { get; set; }
		public string BillingCycle { get; set; }
		public DateTime ExtractDate { get; set; }
		public bool GenerateFile { get; set; }
		public int CommitInterval { get; set; }
		public string Status { get; set; }
		public int AccountsPrenoted { get; set; }
		public int AccountsProcessed { get; set; }
		public int ACHEntriesCreated { get; set; }
		public int BillsProcessed { get; set; }
		public int PaymentBatchCreated { get; set; }
		public string RunBy { get; set; }
	}
}

namespace Welririx.Resources
{
	public interface IIdentity
	{
		string FirstName { get; }
		string LastName { get; }
	}

	/// <summary>The bank details of an identity.</summary>
	public interface IIdentityBanking : IComponent
	{
		int IdentityBankingKey { get; }
		IIdentity Identity { get; }
		string Bank { get; }
		string BankBranch { get; }
		string NameOnAccount { get; }
		string BankAccountNumber { get; }
	}

	public interface IIdentityBankingCollection : IComponent, IEnumerable
	{
		Result LoadDirectDebitPrenoteAccounts(int p_iDirectDebitRunKey);
	}

	public interface IEmployee : IComponent
	{
		string EmployeeID { get; set; }
		string Name { get; }
		bool IsLoaded { get; }
		Result LoadByID();
	}
}
