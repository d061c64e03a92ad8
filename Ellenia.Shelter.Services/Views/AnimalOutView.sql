-- Releases: one row per release event (Id), with the admission that opened the stay (the latest
-- admission before the release). OutputDateOfBirth is the birth date moved on by the time passed
-- since the release, so age filters written against today test the age at release. The
-- inspection columns give the check planned now: the next check set by the latest inspection of
-- this release, or the release's own planned check while none has been made; InspectionResult is
-- that latest inspection's result (0: none).
DROP VIEW IF EXISTS animaloutview CASCADE;
CREATE VIEW animaloutview AS
    SELECT
        o.id,
        a.id AS idanimal,
        o.idcompany,
        a.chipno,
        a.name,
        a.idbox,
        NULLIF(BTRIM(CONCAT(b.sector, ' ', b.number)), '') AS box,
        a.idkind,
        k.description AS kind,
        COALESCE(a.idrace, 0) AS idrace,
        r.description AS race,
        a.sex,
        a.dateofbirth,
        a.dateofbirth + (CURRENT_DATE - CAST(o.date AS date)) * INTERVAL '1 day' AS outputdateofbirth,
        COALESCE(a.idcolour, 0) AS idcolour,
        cl.description AS colour,
        COALESCE(a.idparameter, 0) AS idparameter,
        pm.description AS parameter,
        COALESCE(a.idsize, 0) AS idsize,
        sz.description AS size,
        a.weight,
        COALESCE(a.idregion, 0) AS idregion,
        rg.description AS region,
        COALESCE(a.idcommune, 0) AS idcommune,
        cm.shortname AS commune,
        a.description,
        COALESCE(pi.date, o.date) AS inputdate,
        o.date AS outputdate,
        pi.number AS inputno,
        o.number AS outputno,
        o.remarks AS outputremarks,
        o.iduser AS outputuser,
        COALESCE(o.idcustomer, 0) AS idcustomer,
        cu.name AS customer,
        NULLIF(CONCAT_WS(', ',
            NULLIF(BTRIM(cu.street), ''),
            NULLIF(CONCAT_WS(' ', NULLIF(BTRIM(cu.postcode), ''), NULLIF(BTRIM(cu.city), '')), '')), '') AS address,
        cu.phone,
        ';' || a.preferences || ';' AS preferences,
        COALESCE(o.idoutputtype, so.idoutputtype) AS idoutputtype,
        o.idschema AS idoutputschema,
        COALESCE(CASE WHEN li.id IS NULL THEN o.inspectiontype ELSE li.nextinspectiontype END, 0) AS inspectiontype,
        COALESCE(li.result, 0) AS inspectionresult,
        CASE WHEN li.id IS NULL THEN o.inspectiondate ELSE li.nextinspectiondate END AS inspectiondate,
        a.mark
    FROM events o
    JOIN animals a ON a.id = o.idanimal
    LEFT JOIN LATERAL (
        SELECT i.* FROM events i
        WHERE i.idanimal = o.idanimal AND i.eventtype = 1 AND (i.date, i.id) < (o.date, o.id)
        ORDER BY i.date DESC, i.id DESC
        LIMIT 1) pi ON true
    LEFT JOIN LATERAL (
        SELECT n.* FROM events n
        WHERE n.eventtype = 6 AND n.idoutput = o.id
        ORDER BY n.date DESC, n.id DESC
        LIMIT 1) li ON true
    LEFT JOIN schemes so ON so.id = o.idschema
    LEFT JOIN customers cu ON cu.id = o.idcustomer
    LEFT JOIN boxes b ON b.id = a.idbox
    LEFT JOIN kinds k ON k.id = a.idkind
    LEFT JOIN races r ON r.id = a.idrace
    LEFT JOIN colours cl ON cl.id = a.idcolour
    LEFT JOIN parameters pm ON pm.id = a.idparameter
    LEFT JOIN sizes sz ON sz.id = a.idsize
    LEFT JOIN regions rg ON rg.id = a.idregion
    LEFT JOIN communes cm ON cm.id = a.idcommune
    WHERE o.eventtype = 2;
