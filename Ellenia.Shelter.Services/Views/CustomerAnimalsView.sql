-- Events that name a customer (admission, release, notification), one row per event (Id), for
-- the animals tab of a customer.
DROP VIEW IF EXISTS customeranimalsview CASCADE;
CREATE VIEW customeranimalsview AS
    SELECT
        e.id,
        e.idcompany,
        e.idcustomer,
        a.id AS idanimal,
        e.date,
        e.number,
        e.eventtype AS type,
        CASE e.eventtype
            WHEN 1 THEN 'Przyjęcie'
            WHEN 2 THEN 'Wydanie'
            WHEN 3 THEN 'Zgłoszenie'
        END AS typedesc,
        a.chipno,
        a.name,
        k.description AS kind,
        r.description AS race,
        a.sex,
        a.dateofbirth,
        rg.description AS region,
        cm.shortname AS commune
    FROM events e
    JOIN animals a ON a.id = e.idanimal
    LEFT JOIN kinds k ON k.id = a.idkind
    LEFT JOIN races r ON r.id = a.idrace
    LEFT JOIN regions rg ON rg.id = a.idregion
    LEFT JOIN communes cm ON cm.id = a.idcommune
    WHERE e.eventtype IN (1, 2, 3) AND e.idcustomer > 0;
