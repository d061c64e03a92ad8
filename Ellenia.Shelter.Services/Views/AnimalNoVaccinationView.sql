-- Animals in the shelter (latest admission without a later release) crossed with the required
-- vaccination schemes that apply to them (kind 0 or the animal's kind, global or of the
-- animal's shelter): one row per (IdAnimal, IdSchema). The Vaccine* columns and LastSchemaId
-- come from the animal's latest vaccination under the scheme; all are NULL when it has none.
DROP VIEW IF EXISTS animalnovaccinationview CASCADE;
CREATE VIEW animalnovaccinationview AS
    SELECT
        a.id AS idanimal,
        s.id AS idschema,
        li.idcompany,
        a.idkind,
        k.description AS kind,
        COALESCE(a.idrace, 0) AS idrace,
        r.description AS race,
        a.name,
        a.chipno,
        a.sex,
        a.dateofbirth,
        a.idbox,
        NULLIF(BTRIM(CONCAT(b.sector, ' ', b.number)), '') AS box,
        lv.idschema AS lastschemaid,
        v.symbol AS vaccinesymbol,
        v.description AS vaccinedescription,
        lv.validdate AS vaccinevaliddate
    FROM animals a
    JOIN LATERAL (
        SELECT e.* FROM events e
        WHERE e.idanimal = a.id AND e.eventtype = 1
        ORDER BY e.date DESC, e.id DESC
        LIMIT 1) li ON true
    JOIN schemes s ON s.type = 4 AND s.isrequired
        AND (COALESCE(s.kind, 0) = 0 OR s.kind = a.idkind)
        AND s.idcompany IN (0, li.idcompany)
    LEFT JOIN LATERAL (
        SELECT e.* FROM events e
        WHERE e.idanimal = a.id AND e.eventtype = 4 AND e.idschema = s.id
        ORDER BY e.date DESC, e.id DESC
        LIMIT 1) lv ON true
    LEFT JOIN vaccines v ON v.id = lv.idvaccine
    LEFT JOIN boxes b ON b.id = a.idbox
    LEFT JOIN kinds k ON k.id = a.idkind
    LEFT JOIN races r ON r.id = a.idrace
    WHERE NOT EXISTS (
        SELECT 1 FROM events o
        WHERE o.idanimal = a.id AND o.eventtype = 2 AND (o.date, o.id) > (li.date, li.id));
