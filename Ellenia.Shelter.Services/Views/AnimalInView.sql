-- Admissions: one row per animal for its latest stay, that is its latest admission (by date, id)
-- with the first release after it (no release while the animal is still in the shelter). Id is
-- the animal id. Reference columns read 0 for "none"; preferences are wrapped in ';'.
DROP VIEW IF EXISTS animalinview CASCADE;
CREATE VIEW animalinview AS
    SELECT
        a.id,
        li.idcompany,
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
        COALESCE(li.idinputtype, si.idinputtype) AS idinputtype,
        li.date AS inputdate,
        li.number AS inputno,
        CASE WHEN lo.id IS NULL THEN NULL ELSE COALESCE(lo.idoutputtype, so.idoutputtype) END AS idoutputtype,
        lo.date AS outputdate,
        lo.number AS outputno,
        COALESCE(li.idcustomer, 0) AS idcustomer,
        ci.name AS customer,
        co.name AS customerout,
        ';' || a.preferences || ';' AS preferences,
        a.castration,
        a.deworming,
        li.quarantine
    FROM animals a
    JOIN LATERAL (
        SELECT e.* FROM events e
        WHERE e.idanimal = a.id AND e.eventtype = 1
        ORDER BY e.date DESC, e.id DESC
        LIMIT 1) li ON true
    LEFT JOIN LATERAL (
        SELECT o.* FROM events o
        WHERE o.idanimal = a.id AND o.eventtype = 2 AND (o.date, o.id) > (li.date, li.id)
        ORDER BY o.date, o.id
        LIMIT 1) lo ON true
    LEFT JOIN schemes si ON si.id = li.idschema
    LEFT JOIN schemes so ON so.id = lo.idschema
    LEFT JOIN customers ci ON ci.id = li.idcustomer
    LEFT JOIN customers co ON co.id = lo.idcustomer
    LEFT JOIN boxes b ON b.id = a.idbox
    LEFT JOIN kinds k ON k.id = a.idkind
    LEFT JOIN races r ON r.id = a.idrace
    LEFT JOIN colours cl ON cl.id = a.idcolour
    LEFT JOIN parameters pm ON pm.id = a.idparameter
    LEFT JOIN sizes sz ON sz.id = a.idsize
    LEFT JOIN regions rg ON rg.id = a.idregion
    LEFT JOIN communes cm ON cm.id = a.idcommune;
