-- Box sanitizations, one row per entry (Id). CleaningProducts is the stored id list wrapped in ';'
-- (so that ';3;' finds id 3); CleaningProductsDesc names those products in the stored order.
DROP VIEW IF EXISTS sanitizationview CASCADE;
CREATE VIEW sanitizationview AS
    SELECT
        s.id,
        s.idcompany,
        s.idbox,
        NULLIF(BTRIM(CONCAT(b.sector, ' ', b.number)), '') AS box,
        s.iduser,
        u.name AS username,
        s.date,
        ';' || s.cleaningproducts || ';' AS cleaningproducts,
        (SELECT STRING_AGG(cp.description, ', ' ORDER BY t.ord)
           FROM UNNEST(STRING_TO_ARRAY(s.cleaningproducts, ';')) WITH ORDINALITY AS t(token, ord)
           JOIN cleaningproducts cp ON CAST(cp.id AS text) = BTRIM(t.token)) AS cleaningproductsdesc,
        s.remarks
    FROM sanitizations s
    LEFT JOIN boxes b ON b.id = s.idbox
    LEFT JOIN users u ON u.id = s.iduser;
