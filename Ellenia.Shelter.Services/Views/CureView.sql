-- Cures and procedures, one row per cure event (IdEvent), with the scheme, the treating person
-- (IdUser1) and the animal; Status is the animal's (below 10: in the shelter).
DROP VIEW IF EXISTS cureview CASCADE;
CREATE VIEW cureview AS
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
        sc.name AS schema,
        e.diagnosis,
        e.remarks,
        a.chipno,
        a.name AS animalname,
        r.description AS race,
        k.description AS kind,
        a.sex,
        a.dateofbirth,
        a.status
    FROM events e
    JOIN animals a ON a.id = e.idanimal
    LEFT JOIN schemes sc ON sc.id = e.idschema
    LEFT JOIN users u ON u.id = e.iduser1
    LEFT JOIN kinds k ON k.id = a.idkind
    LEFT JOIN races r ON r.id = a.idrace
    WHERE e.eventtype = 5;
