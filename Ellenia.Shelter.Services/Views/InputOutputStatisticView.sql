-- Admissions (SchemaType 1) and releases (SchemaType 2), one row per event (Id), with the kind of
-- the animal, the scheme (IdSchema, Name) and the admission or release type (IdType,
-- Description) for the grouped counts of GetInputOutputStatistic.
DROP VIEW IF EXISTS inputoutputstatisticview CASCADE;
CREATE VIEW inputoutputstatisticview AS
    SELECT
        e.id,
        e.idcompany,
        a.idkind,
        e.date,
        COALESCE(e.idschema, 0) AS idschema,
        e.eventtype AS schematype,
        COALESCE(CASE WHEN e.eventtype = 1
                      THEN COALESCE(e.idinputtype, sc.idinputtype)
                      ELSE COALESCE(e.idoutputtype, sc.idoutputtype) END, 0) AS idtype,
        sc.name,
        CASE WHEN e.eventtype = 1 THEN it.description ELSE ot.description END AS description
    FROM events e
    JOIN animals a ON a.id = e.idanimal
    LEFT JOIN schemes sc ON sc.id = e.idschema
    LEFT JOIN inputtypes it ON e.eventtype = 1 AND it.id = COALESCE(e.idinputtype, sc.idinputtype)
    LEFT JOIN outputtypes ot ON e.eventtype = 2 AND ot.id = COALESCE(e.idoutputtype, sc.idoutputtype)
    WHERE e.eventtype IN (1, 2);
