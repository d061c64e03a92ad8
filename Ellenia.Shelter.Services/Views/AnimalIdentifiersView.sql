-- Numbers that identify an animal: its admissions (Type 1) and notifications (Type 3), one row
-- per event (Id), for the card searches by number, name or chip.
DROP VIEW IF EXISTS animalidentifiersview CASCADE;
CREATE VIEW animalidentifiersview AS
    SELECT
        e.id,
        e.eventtype AS type,
        a.id AS idanimal,
        e.number,
        a.chipno,
        a.name,
        k.description AS kind,
        r.description AS race
    FROM events e
    JOIN animals a ON a.id = e.idanimal
    LEFT JOIN kinds k ON k.id = a.idkind
    LEFT JOIN races r ON r.id = a.idrace
    WHERE e.eventtype IN (1, 3);
