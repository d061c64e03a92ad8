-- Procedures that the maintenance jobs call.

-- Customers that no commune, admission, notification or release refers to.
CREATE OR REPLACE PROCEDURE deleteunusedcustomers()
LANGUAGE sql
AS $$
    DELETE FROM customers c
    WHERE NOT EXISTS (SELECT 1 FROM communes m WHERE m.idcustomer = c.id)
      AND NOT EXISTS (SELECT 1 FROM events e WHERE e.idcustomer = c.id);
$$;

CREATE OR REPLACE PROCEDURE rebuildindexes()
LANGUAGE plpgsql
AS $$
DECLARE
    t record;
BEGIN
    FOR t IN SELECT tablename FROM pg_tables WHERE schemaname = 'public' LOOP
        EXECUTE format('REINDEX TABLE %I', t.tablename);
    END LOOP;
END;
$$;

-- Moves the contents of the documents and pictures of released animals into the archive.
CREATE SCHEMA IF NOT EXISTS archive;
CREATE TABLE IF NOT EXISTS archive.documents (iddocument int PRIMARY KEY, type varchar(10) NOT NULL, title varchar(120) NOT NULL, data bytea);
CREATE TABLE IF NOT EXISTS archive.pictures (idpicture int PRIMARY KEY, body bytea NOT NULL);

CREATE OR REPLACE PROCEDURE archivedata()
LANGUAGE sql
AS $$
    INSERT INTO archive.documents (iddocument, type, title, data)
        SELECT d.iddocument, d.type, d.title, d.data FROM documents d
        WHERE d.data IS NOT NULL
          AND EXISTS (SELECT 1 FROM eventdocuments ed JOIN events e ON e.id = ed.idevent JOIN animals a ON a.id = e.idanimal
                      WHERE ed.iddocument = d.iddocument AND a.status = 10)
        ON CONFLICT (iddocument) DO UPDATE SET data = EXCLUDED.data;
    UPDATE documents SET data = NULL WHERE iddocument IN (SELECT iddocument FROM archive.documents);

    INSERT INTO archive.pictures (idpicture, body)
        SELECT p.idpicture, p.body FROM pictures p JOIN animals a ON a.id = p.idanimal
        WHERE p.body IS NOT NULL AND a.status = 10
        ON CONFLICT (idpicture) DO UPDATE SET body = EXCLUDED.body;
    UPDATE pictures SET body = NULL WHERE idpicture IN (SELECT idpicture FROM archive.pictures);
$$;
