-- Walks and runs (Type 1 walk, other values run), one row per walk event (IdEvent); UserName is
-- the person who went out with the animal, an employee or a volunteer.
DROP VIEW IF EXISTS walksview CASCADE;
CREATE VIEW walksview AS
    SELECT
        e.id AS idevent,
        e.idcompany,
        a.id AS idanimal,
        COALESCE(e.iduser1, 0) AS iduser1,
        a.idkind,
        a.chipno,
        a.name AS animalname,
        u.name AS username,
        e.date,
        COALESCE(e.walktype, 0) AS type,
        k.description AS kind,
        e.description AS remarks,
        a.sex
    FROM events e
    JOIN animals a ON a.id = e.idanimal
    LEFT JOIN users u ON u.id = e.iduser1
    LEFT JOIN kinds k ON k.id = a.idkind
    WHERE e.eventtype = 9;
