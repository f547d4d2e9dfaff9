-- Oracle built-ins that the Reports/MIS SQL calls and MariaDB's Oracle mode lacks, as stored functions of the
-- stand-in database.
DELIMITER $$

-- TRUNC(date): the date at midnight.
CREATE OR REPLACE FUNCTION TRUNC(p_date DATETIME) RETURN DATETIME AS
BEGIN
  RETURN CAST(CAST(p_date AS DATE) AS DATETIME);
END;
$$

DELIMITER ;
