INSERT INTO Employee VALUES ('E100', 'Pat Smith');
INSERT INTO BillType VALUES (2, 'Monthly', 'ACTIVE'), (3, 'Quarterly', 'ACTIVE'), (4, 'Legacy', 'INACTIVE');
INSERT INTO Cycle VALUES ('M1', 'Monthly'), ('Q1', 'Quarterly');
INSERT INTO BillRun VALUES (5, 2, 'M1', '2026-11-30 00:00:00'), (6, 3, 'Q1', '2026-10-31 00:00:00'), (7, 4, 'M1', '2026-11-30 00:00:00');
INSERT INTO Identity VALUES (1, 'Ann', 'Lee'), (2, 'Bob', 'Ray');
INSERT INTO Account VALUES (10, 'ACC-1001', 1), (11, 'ACC-1002', 2);
INSERT INTO IdentityBanking VALUES (1, 1, 'First Bank', 'Main St', 'Ann Lee', '111', 2), (2, 2, 'Second Bank', 'Oak Ave', 'Bob Ray', '222', NULL);
INSERT INTO Bill VALUES (100, 10, 2, 5, 'M1', '2026-11-30 00:00:00', 120.50, 0, NULL), (101, 11, 2, 5, 'M1', '2026-11-30 00:00:00', 80.00, 0, NULL),
  (102, 11, 2, 5, 'M1', '2026-11-29 00:00:00', 10.00, 0, NULL), (90, 10, 3, 6, 'Q1', '2026-10-31 00:00:00', 100.00, 1, 2),
  (91, 11, 3, 6, 'Q1', '2026-10-31 00:00:00', 200.00, 1, 2), (92, 10, 4, 7, 'M1', '2026-11-30 00:00:00', 5.00, 0, NULL);
INSERT INTO BatchSchedule VALUES (2, 'CreateDirectDebitRun', 1, 0, 1, '2026-11-02 09:00:00', 'BATCH01', 0), (3, 'CreateDirectDebitRun', 1, 0, 1, '2026-11-03 09:00:00', 'BATCH01', 0);
INSERT INTO DirectDebitRun VALUES (2, 6, 3, 'Q1', '2026-10-31 23:59:59', '2026-11-02 09:00:00', 1, 0, 2, 2, 1, 2, 300.00, 'ach', 'DD2.ach', 2),
  (3, 6, 3, 'Q1', '2026-10-31 23:59:59', '2026-11-03 09:00:00', 0, 0, 0, 0, 0, 0, 0, '', '', 3);
INSERT INTO TaskCondition VALUES (2, 2, '<DirectDebitRunTaskCondition><DirectDebitRunKey>2</DirectDebitRunKey><Status>COMPLETE</Status><RunBy>E100</RunBy></DirectDebitRunTaskCondition>'),
  (3, 3, '<DirectDebitRunTaskCondition><DirectDebitRunKey>3</DirectDebitRunKey><Status>COMPLETE</Status><RunBy>E100</RunBy></DirectDebitRunTaskCondition>');
INSERT INTO DirectDebitRunActivity (DirectDebitRunKey, ActivityType, StartDateTime, StopDateTime) VALUES
  (2, 2, '2026-11-02 09:00:00', '2026-11-02 09:02:00'), (2, 3, '2026-11-02 09:02:00', '2026-11-02 09:02:30');
INSERT INTO PaymentBatch VALUES (20, 2, '2026-10-31 00:00:00', 'DD-2-1', 300.00, 2, 'Posted');
INSERT INTO Payment VALUES (200, 20, 10, '2026-11-02 00:00:00', 100.00, 'Posted'), (201, 20, 11, '2026-11-02 00:00:00', 200.00, 'Posted');
INSERT INTO UserException (ProcessType, ProcessKey, ExceptionDate, Account, Description) VALUES (1, 2, '2026-11-02 09:01:00', 'ACC-1002', 'Prenote returned');
INSERT INTO BatchProcessingLog (ProcessType, ProcessKey, LogDate, Severity, Message) VALUES
  (1, 2, '2026-11-02 09:01:00', 'Warning', 'Late entry'), (1, 2, '2026-11-02 09:00:30', 'Error', 'Early entry');
INSERT INTO TaskLog (ScheduleKey, LogDate, Status, Note) VALUES (2, '2026-11-02 09:02:30', 'Completed', 'Run 2 done');
