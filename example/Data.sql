-- The example's input data: bill types, cycles, bill runs, accounts with bank details, bills, an
-- employee, and two finished direct debit runs with their batches, payments, activities, exceptions and logs.
INSERT INTO Employee VALUES ('E100', 'Pat Smith');
INSERT INTO BillType VALUES (2, 'Monthly', 'ACTIVE'), (3, 'Quarterly', 'ACTIVE'), (4, 'Legacy', 'INACTIVE');
INSERT INTO Cycle VALUES ('M1', 'Monthly, first of the month'), ('Q1', 'Quarterly');
INSERT INTO BillRun VALUES (5, 2, 'M1', '2026-11-30 00:00:00'), (6, 3, 'Q1', '2026-10-31 00:00:00'), (7, 4, 'M1', '2026-11-30 00:00:00'),
  (8, 2, 'M1', '2026-12-01 00:00:00'), (9, 2, 'M1', '2026-12-02 00:00:00');
INSERT INTO Identity VALUES (1, 'Ann', 'Lee'), (2, 'Bob', 'Ray'), (3, 'Cleo', 'Diaz');
INSERT INTO Account VALUES (10, 'ACC-1001', 1), (11, 'ACC-1002', 2), (12, 'ACC-1003', 3);
INSERT INTO IdentityBanking VALUES (1, 1, 'First Bank', 'Main St', 'Ann Lee', '111222333', 2),
  (2, 2, 'Second Bank', 'Oak Ave', 'Bob Ray', '444555666', NULL), (3, 3, 'First Bank', 'Elm Rd', 'Cleo Diaz', '777888999', NULL);
INSERT INTO Bill VALUES (100, 10, 2, 5, 'M1', '2026-11-30 00:00:00', 120.50, 0, NULL), (101, 11, 2, 5, 'M1', '2026-11-30 00:00:00', 80.00, 0, NULL),
  (102, 12, 2, 5, 'M1', '2026-11-30 00:00:00', 45.25, 0, NULL), (103, 10, 2, 5, 'M1', '2026-11-29 00:00:00', 10.00, 0, NULL),
  (90, 10, 3, 6, 'Q1', '2026-10-31 00:00:00', 100.00, 1, 2), (91, 11, 3, 6, 'Q1', '2026-10-31 00:00:00', 150.00, 1, 2),
  (92, 11, 3, 6, 'Q1', '2026-10-31 00:00:00', 50.00, 1, 2), (93, 12, 3, 6, 'Q1', '2026-10-31 00:00:00', 75.00, 1, 3),
  (104, 11, 2, 8, 'M1', '2026-12-01 00:00:00', 60.00, 0, NULL), (105, 12, 2, 9, 'M1', '2026-12-02 00:00:00', 70.00, 0, NULL),
  (106, 12, 3, NULL, 'Q1', '2026-11-15 00:00:00', 95.00, 0, NULL), (107, 10, 3, NULL, 'Q1', '2026-12-05 00:00:00', 40.00, 0, NULL);
INSERT INTO BatchSchedule VALUES (2, 'CreateDirectDebitRun', 1, 0, 1, '2026-11-02 09:00:00', 'BATCH01', 0),
  (3, 'CreateDirectDebitRun', 1, 0, 1, '2026-11-03 09:00:00', 'BATCH01', 0);
INSERT INTO DirectDebitRun VALUES (2, 6, 3, 'Q1', '2026-10-31 23:59:59', '2026-11-02 09:00:00', 1, 0, 3, 2, 1, 2, 300.00, 'ach', 'DD000002.ach', 2),
  (3, 6, 3, 'Q1', '2026-10-31 23:59:59', '2026-11-03 09:00:00', 0, 0, 1, 1, 0, 1, 75.00, '', '', 3);
INSERT INTO TaskCondition VALUES
  (2, 2, '<DirectDebitRunTaskCondition><DirectDebitRunKey>2</DirectDebitRunKey><Status>COMPLETE</Status><BillsProcessed>3</BillsProcessed><AccountsProcessed>2</AccountsProcessed><AccountsPrenoted>1</AccountsPrenoted><RunBy>E100</RunBy></DirectDebitRunTaskCondition>'),
  (3, 3, '<DirectDebitRunTaskCondition><DirectDebitRunKey>3</DirectDebitRunKey><Status>COMPLETE</Status><BillsProcessed>1</BillsProcessed><AccountsProcessed>1</AccountsProcessed><RunBy>E100</RunBy></DirectDebitRunTaskCondition>');
INSERT INTO DirectDebitRunActivity (DirectDebitRunKey, ActivityType, StartDateTime, StopDateTime) VALUES
  (2, 1, '2026-11-02 09:00:00', '2026-11-02 09:00:05'), (2, 2, '2026-11-02 09:00:05', '2026-11-02 09:02:05'),
  (2, 3, '2026-11-02 09:02:05', '2026-11-02 09:02:35'), (2, 5, '2026-11-02 09:02:35', '2026-11-02 09:02:36'),
  (3, 1, '2026-11-03 09:00:00', '2026-11-03 09:00:02'), (3, 2, '2026-11-03 09:00:02', '2026-11-03 09:00:32');
INSERT INTO PaymentBatch VALUES (20, 2, '2026-10-31 00:00:00', 'DD-2-1', 300.00, 2, 'Posted'), (21, 3, '2026-10-31 00:00:00', 'DD-3-1', 75.00, 1, 'Posted');
INSERT INTO Payment VALUES (200, 20, 10, '2026-11-02 00:00:00', 100.00, 'Posted'), (201, 20, 11, '2026-11-02 00:00:00', 200.00, 'Posted'),
  (202, 21, 12, '2026-11-03 00:00:00', 75.00, 'Posted');
INSERT INTO UserException (ProcessType, ProcessKey, ExceptionDate, Account, Description) VALUES
  (1, 2, '2026-11-02 09:01:00', 'ACC-1002', 'Prenote returned: account closed');
INSERT INTO BatchProcessingLog (ProcessType, ProcessKey, LogDate, Severity, Message) VALUES
  (1, 2, '2026-11-02 09:01:10', 'Warning', 'Commit 2 retried'), (1, 2, '2026-11-02 09:00:30', 'Error', 'Account ACC-1003 has no bank details');
INSERT INTO TaskLog (ScheduleKey, LogDate, Status, Note) VALUES (2, '2026-11-02 09:00:00', 'Started', 'Direct debit run 2'),
  (2, '2026-11-02 09:02:36', 'Completed', 'Direct debit run 2');
