-- The billing tables the direct debit run module reads and writes. Keys 0 and 1 mean "none":
-- the core reserved rows with key 1 are part of the schema.
CREATE TABLE BillType (BillTypeKey INTEGER PRIMARY KEY, BillType TEXT, Status TEXT);
CREATE TABLE Cycle (Code TEXT PRIMARY KEY, Description TEXT);
CREATE TABLE BillRun (BillRunKey INTEGER PRIMARY KEY, BillTypeKey INTEGER, CycleCode TEXT, RunDate DATETIME);
CREATE TABLE Identity (IdentityKey INTEGER PRIMARY KEY, FirstName TEXT, LastName TEXT);
CREATE TABLE Account (AccountKey INTEGER PRIMARY KEY, Account TEXT, IdentityKey INTEGER);
CREATE TABLE IdentityBanking (IdentityBankingKey INTEGER PRIMARY KEY, IdentityKey INTEGER, Bank TEXT, BankBranch TEXT,
  NameOnAccount TEXT, BankAccountNumber TEXT, PrenoteDirectDebitRunKey INTEGER);
CREATE TABLE Bill (BillKey INTEGER PRIMARY KEY, AccountKey INTEGER, BillTypeKey INTEGER, BillRunKey INTEGER, CycleCode TEXT,
  BillDate DATETIME, Amount NUMERIC, IsPaid INTEGER DEFAULT 0, DirectDebitRunKey INTEGER);
CREATE TABLE DirectDebitRun (DirectDebitRunKey INTEGER PRIMARY KEY, BillRunKey INTEGER, BillTypeKey INTEGER, CycleCode TEXT,
  ExtractThroughDate DATETIME, StartDateTime DATETIME, CreateACHFile INTEGER, IsReRun INTEGER, NumberOfBills INTEGER,
  NumberOfAccounts INTEGER, PreNoteBankAccountCount INTEGER, ACHEntryCount INTEGER, ACHEntryAmount NUMERIC,
  ACHOutputDirectory TEXT, ACHFileName TEXT, ScheduleKey INTEGER);
CREATE TABLE DirectDebitRunActivity (ActivityKey INTEGER PRIMARY KEY, DirectDebitRunKey INTEGER, ActivityType INTEGER,
  StartDateTime DATETIME, StopDateTime DATETIME);
CREATE TABLE PaymentBatch (BatchKey INTEGER PRIMARY KEY, DirectDebitRunKey INTEGER, FromDateTime DATETIME, Number TEXT,
  BatchAmount NUMERIC, BatchCount INTEGER, PostStatus TEXT);
CREATE TABLE Payment (PaymentKey INTEGER PRIMARY KEY, PaymentBatch INTEGER, AccountKey INTEGER, PaymentDate DATETIME,
  Amount NUMERIC, Status TEXT);
CREATE TABLE Employee (EmployeeID TEXT PRIMARY KEY, Name TEXT);
INSERT INTO BillType (BillTypeKey, BillType, Status) VALUES (1, '', 'RESERVED');
INSERT INTO BillRun (BillRunKey, BillTypeKey) VALUES (1, 1);
INSERT INTO DirectDebitRun (DirectDebitRunKey, BillRunKey, BillTypeKey, ScheduleKey) VALUES (1, 1, 1, 1);
