-- Documents of events without their data, one row per (IdEvent, IdDocument). Type is the file
-- kind as a number: 1 for a Word document (documents.type 'docx'), else 0.
DROP VIEW IF EXISTS documentview CASCADE;
CREATE VIEW documentview AS
    SELECT
        ed.idevent,
        ed.iddocument,
        CASE WHEN LOWER(d.type) = 'docx' THEN 1 ELSE 0 END AS type,
        d.title
    FROM eventdocuments ed
    JOIN documents d ON d.iddocument = ed.iddocument;
