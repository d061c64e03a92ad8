-- Animals in the shelter now: one row per animal whose latest admission (by date, id) has no
-- release after it. Id is the animal id (IsAnimalInShelter asks for the row). Reference columns
-- read 0 for "none"; preferences are wrapped in ';' so that ';3;' finds id 3.
DROP VIEW IF EXISTS animalview CASCADE;
CREATE VIEW animalview AS
    SELECT
        a.id,
        li.idcompany,
        a.idbox,
        NULLIF(BTRIM(CONCAT(b.sector, ' ', b.number)), '') AS box,
        a.chipno,
        a.name,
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
        li.date AS inputdate,
        COALESCE(li.idinputtype, sc.idinputtype) AS idinputtype,
        li.number AS inputno,
        li.description AS inputremarks,
        li.iduser AS inputuser,
        li.quarantine,
        COALESCE(li.idcustomer, 0) AS idcustomer,
        cu.name AS customer,
        ';' || a.preferences || ';' AS preferences,
        a.castration,
        a.deworming,
        a.idpicture,
        a.mark
    FROM animals a
    JOIN LATERAL (
        SELECT e.* FROM events e
        WHERE e.idanimal = a.id AND e.eventtype = 1
        ORDER BY e.date DESC, e.id DESC
        LIMIT 1) li ON true
    LEFT JOIN schemes sc ON sc.id = li.idschema
    LEFT JOIN customers cu ON cu.id = li.idcustomer
    LEFT JOIN boxes b ON b.id = a.idbox
    LEFT JOIN kinds k ON k.id = a.idkind
    LEFT JOIN races r ON r.id = a.idrace
    LEFT JOIN colours cl ON cl.id = a.idcolour
    LEFT JOIN parameters pm ON pm.id = a.idparameter
    LEFT JOIN sizes sz ON sz.id = a.idsize
    LEFT JOIN regions rg ON rg.id = a.idregion
    LEFT JOIN communes cm ON cm.id = a.idcommune
    WHERE NOT EXISTS (
        SELECT 1 FROM events o
        WHERE o.idanimal = a.id AND o.eventtype = 2 AND (o.date, o.id) > (li.date, li.id));
