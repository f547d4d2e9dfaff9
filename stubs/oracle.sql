-- Oracle built-ins that the library's SQL calls and MariaDB's Oracle mode lacks, as stored
-- functions of the stand-in database.
DELIMITER $$

-- TO_DATE(text, mask): the Oracle mask becomes a STR_TO_DATE format.
CREATE OR REPLACE FUNCTION TO_DATE(p_text VARCHAR2, p_mask VARCHAR2) RETURN DATE AS
  v_mask VARCHAR2(100);
BEGIN
  v_mask := UPPER(p_mask);
  v_mask := REPLACE(REPLACE(v_mask, 'AM', '%p'), 'PM', '%p');
  v_mask := REPLACE(v_mask, 'YYYY', '%Y');
  v_mask := REPLACE(v_mask, 'RRRR', '%Y');
  v_mask := REPLACE(v_mask, 'MON', '%b');
  v_mask := REPLACE(v_mask, 'MM', '%m');
  v_mask := REPLACE(v_mask, 'DD', '%d');
  v_mask := REPLACE(v_mask, 'HH24', '%H');
  v_mask := REPLACE(v_mask, 'HH', '%h');
  v_mask := REPLACE(v_mask, 'MI', '%i');
  v_mask := REPLACE(v_mask, 'SS', '%s');
  RETURN STR_TO_DATE(p_text, v_mask);
END;
$$

DELIMITER ;
