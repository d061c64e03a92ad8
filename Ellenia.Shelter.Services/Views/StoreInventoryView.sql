-- Stocktaking: one row per store item (Id), as StoreView without the minimum and with the
-- stocktaking mark (0 not counted, 1 actual, 2 shortage, 3 surplus). Number is the item's
-- position on the stocktaking sheet (by store, category, description), for the list's sort.
DROP VIEW IF EXISTS storeinventoryview CASCADE;
CREATE VIEW storeinventoryview AS
    SELECT
        i.id,
        COALESCE(st.idcompany, 0) AS idcompany,
        i.idstore,
        st.description AS store,
        i.description,
        i.moredescription,
        i.idcategory,
        COALESCE(c.idparent, 0) AS idparentcategory,
        CASE WHEN pc.id IS NULL THEN c.description ELSE pc.description || ' - ' || c.description END AS category,
        i.unit,
        i.quantity,
        REPLACE(CAST(TRIM_SCALE(i.quantity) AS text), '.', ',') AS quantitydesc,
        i.price,
        ROUND(i.quantity * i.price, 2) AS value,
        i.mark,
        CAST(ROW_NUMBER() OVER (ORDER BY st.sequence, st.id,
            CASE WHEN pc.id IS NULL THEN c.description ELSE pc.description || ' - ' || c.description END,
            i.description, i.id) AS int) AS number
    FROM storeitems i
    LEFT JOIN stores st ON st.id = i.idstore
    LEFT JOIN categories c ON c.id = i.idcategory
    LEFT JOIN categories pc ON pc.id = c.idparent;
