-- Stock: one row per store item (Id) with its store, its category (IdParentCategory 0 for a top
-- category; Category is "parent - category" as Category.FullDescription gives it) and its value
-- (quantity times price). QuantityDesc is the quantity as text: no unit names are defined
-- anywhere (Unit is a bare number), so none is added. Name repeats Description for the list's
-- sort.
DROP VIEW IF EXISTS storeview CASCADE;
CREATE VIEW storeview AS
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
        i.status,
        i.unit,
        i.quantity,
        i.minquantity,
        REPLACE(CAST(TRIM_SCALE(i.quantity) AS text), '.', ',') AS quantitydesc,
        i.price,
        ROUND(i.quantity * i.price, 2) AS value,
        i.description AS name
    FROM storeitems i
    LEFT JOIN stores st ON st.id = i.idstore
    LEFT JOIN categories c ON c.id = i.idcategory
    LEFT JOIN categories pc ON pc.id = c.idparent;
