-- Stand-in for the Welririx platform: the batch manager's and the process logs' own tables.
CREATE TABLE BatchSchedule (ScheduleKey INTEGER PRIMARY KEY, TaskName TEXT, ScheduleStatus INTEGER DEFAULT 0, TaskStatus INTEGER DEFAULT 0,
  LastInvocationStatus INTEGER DEFAULT 0, StartingDate DATETIME, ServerName TEXT, Queued INTEGER DEFAULT 0);
INSERT INTO BatchSchedule (ScheduleKey, TaskName) VALUES (1, 'None');
CREATE TABLE TaskCondition (ScheduleKey INTEGER, ConditionKey INTEGER, Condition TEXT, PRIMARY KEY (ScheduleKey, ConditionKey));
CREATE TABLE TaskLog (TaskLogKey INTEGER PRIMARY KEY, ScheduleKey INTEGER, LogDate DATETIME, Status TEXT, Note TEXT);
CREATE TABLE UserException (UserExceptionKey INTEGER PRIMARY KEY, ProcessType INTEGER, ProcessKey INTEGER, ExceptionDate DATETIME, Account TEXT, Description TEXT);
CREATE TABLE BatchProcessingLog (LogKey INTEGER PRIMARY KEY, ProcessType INTEGER, ProcessKey INTEGER, LogDate DATETIME, Severity TEXT, Message TEXT);
