-- Notified animals: one row per animal having a notification, with its latest notification (by
-- date, id). Id is the animal id. Reference columns and Weight read 0 for "none"; preferences
-- are wrapped in ';' so that ';3;' finds id 3.
DROP VIEW IF EXISTS notificationview CASCADE;
CREATE VIEW notificationview AS
    SELECT
        a.id,
        n.idcompany,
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
        COALESCE(a.idsize, 0) AS idsize,
        sz.description AS size,
        COALESCE(a.weight, 0) AS weight,
        COALESCE(a.idregion, 0) AS idregion,
        rg.description AS region,
        COALESCE(a.idcommune, 0) AS idcommune,
        cm.shortname AS commune,
        a.description,
        n.date AS notificationdate,
        COALESCE(n.idnotificationtype, sc.notificationtype) AS idnotificationtype,
        n.number AS notificationno,
        n.description AS notificationremarks,
        n.iduser,
        COALESCE(n.idcustomer, 0) AS idcustomer,
        cu.name AS customer,
        a.idpicture,
        ';' || a.preferences || ';' AS preferences
    FROM animals a
    JOIN LATERAL (
        SELECT e.* FROM events e
        WHERE e.idanimal = a.id AND e.eventtype = 3
        ORDER BY e.date DESC, e.id DESC
        LIMIT 1) n ON true
    LEFT JOIN schemes sc ON sc.id = n.idschema
    LEFT JOIN customers cu ON cu.id = n.idcustomer
    LEFT JOIN kinds k ON k.id = a.idkind
    LEFT JOIN races r ON r.id = a.idrace
    LEFT JOIN colours cl ON cl.id = a.idcolour
    LEFT JOIN sizes sz ON sz.id = a.idsize
    LEFT JOIN regions rg ON rg.id = a.idregion
    LEFT JOIN communes cm ON cm.id = a.idcommune;
