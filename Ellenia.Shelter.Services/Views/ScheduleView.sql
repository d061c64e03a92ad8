-- Tasks of the schedule as the lists show them: actionid is NULL for a task added by hand (0 in
-- the table), executiondate NULL while the task is open.
DROP VIEW IF EXISTS scheduleview CASCADE;
CREATE VIEW scheduleview AS
    SELECT
        s.id,
        s.idcompany,
        s.idcontract,
        NULLIF(s.actionid, 0) AS actionid,
        s.actiondate,
        s.date,
        s.description,
        s.filter,
        s.executiondate
    FROM schedules s;
