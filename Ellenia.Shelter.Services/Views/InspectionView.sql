-- Post-adoption inspections, one row per inspection event (IdEvent), with the inspecting person
-- (IdUser1), the animal, and the release the inspection belongs to (IdOutput): its address for
-- the animal and its customer. InspectionType is the kind of check this inspection was (the
-- next check set by the previous inspection of the same release, else the release's planned
-- check), for the report's filter.
DROP VIEW IF EXISTS inspectionview CASCADE;
CREATE VIEW inspectionview AS
    SELECT
        e.id AS idevent,
        e.idcompany,
        a.id AS idanimal,
        COALESCE(e.idschema, 0) AS idschema,
        COALESCE(e.iduser1, 0) AS iduser1,
        a.idkind,
        COALESCE(a.idrace, 0) AS idrace,
        COALESCE(a.idcommune, 0) AS idcommune,
        u.name AS username,
        e.date,
        e.nextinspectiondate,
        COALESCE(e.nextinspectiontype, 0) AS nextinspectiontype,
        sc.name AS schema,
        COALESCE(e.result, 0) AS result,
        e.remarks,
        a.chipno,
        a.name AS animalname,
        o.animaladdress,
        cu.name AS customername,
        NULLIF(CONCAT_WS(', ',
            NULLIF(BTRIM(cu.street), ''),
            NULLIF(CONCAT_WS(' ', NULLIF(BTRIM(cu.postcode), ''), NULLIF(BTRIM(cu.city), '')), '')), '') AS customeraddress,
        r.description AS race,
        a.sex,
        a.dateofbirth,
        COALESCE(CASE WHEN pn.id IS NULL THEN o.inspectiontype ELSE pn.nextinspectiontype END, 0) AS inspectiontype
    FROM events e
    JOIN animals a ON a.id = e.idanimal
    LEFT JOIN events o ON o.id = e.idoutput AND o.eventtype = 2
    LEFT JOIN LATERAL (
        SELECT p.* FROM events p
        WHERE p.eventtype = 6 AND p.idoutput = e.idoutput AND (p.date, p.id) < (e.date, e.id)
        ORDER BY p.date DESC, p.id DESC
        LIMIT 1) pn ON true
    LEFT JOIN customers cu ON cu.id = o.idcustomer
    LEFT JOIN schemes sc ON sc.id = e.idschema
    LEFT JOIN users u ON u.id = e.iduser1
    LEFT JOIN races r ON r.id = a.idrace
    WHERE e.eventtype = 6;
