-- Store documents, one row per receipt (Id). DocType is the document type (1 external receipt,
-- 2 internal receipt, 3 external issue, 4 internal issue; the scheme's when the receipt has
-- none); Number is the document number as shown ("PZ 15/2024"), from its stored form
-- "PZ|2024||00000015". Store is the store's sequence number.
DROP VIEW IF EXISTS storehistoryview CASCADE;
CREATE VIEW storehistoryview AS
    SELECT
        r.id,
        r.idcompany,
        r.idstore,
        COALESCE(st.sequence, 0) AS store,
        COALESCE(NULLIF(r.type, 0), sc.doctype, 0) AS doctype,
        CASE COALESCE(NULLIF(r.type, 0), sc.doctype, 0)
            WHEN 1 THEN 'Przyjęcie zewnętrzne'
            WHEN 2 THEN 'Przyjęcie wewnętrzne'
            WHEN 3 THEN 'Wydanie zewnętrzne'
            WHEN 4 THEN 'Wydanie wewnętrzne'
        END AS doctypedesc,
        r.date,
        CASE WHEN r.number ~ '^[^|]*[|]([0-9][0-9][0-9][0-9])?[|]([0-9][0-9])?[|][0-9]+$' THEN
            BTRIM(SPLIT_PART(r.number, '|', 1) || ' '
                || COALESCE(NULLIF(LTRIM(SPLIT_PART(r.number, '|', 4), '0'), ''), '0')
                || CASE WHEN SPLIT_PART(r.number, '|', 3) = '' THEN '' ELSE '/' || SPLIT_PART(r.number, '|', 3) END
                || CASE WHEN SPLIT_PART(r.number, '|', 2) = '' THEN '' ELSE '/' || SPLIT_PART(r.number, '|', 2) END)
        ELSE r.number END AS number,
        r.externalno,
        r.total
    FROM receipts r
    LEFT JOIN stores st ON st.id = r.idstore
    LEFT JOIN schemes sc ON sc.id = r.idschema;
