-- run.sh test: the database as v6 left it, with a check-in at a place, for the site to migrate to v7 (CheckinTests).
ALTER TABLE CheckIns ADD COLUMN DiaDiem_ID int;
ALTER TABLE CheckIns DROP COLUMN DiaDiemID;
CREATE INDEX IX_DiaDiem_ID ON CheckIns (DiaDiem_ID);
DELETE FROM __MigrationHistory WHERE MigrationId LIKE '%_v7';
INSERT INTO DiaDiems (Name, Lat, Long, TrangThai, NguoiCapNhat, NgayCapNhat) VALUES ('Bến', 9, 105, 1, 1, '2022-11-09 08:00:00');
INSERT INTO CheckIns (NguoiCapNhat, NgayCapNhat, TrangThai, NgayThucHien, Detail, NguoiThucHien_ID, TrangThaiCheckin, DiaDiem_ID)
    VALUES (1, '2022-11-09 08:00:00', 1, '2022-11-09 08:00:00', 'trước v7', 1, 'a', last_insert_rowid());
