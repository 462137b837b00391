-- The SQLite file that stands in for /i/1/u.mdb (Inquire.aspx?key=1): the visitors one may look up.
-- Columns 1 and 2 are what the visitor types (name, phone); both buttons delete the row found by its id.
CREATE TABLE Visitor(id INTEGER PRIMARY KEY AUTOINCREMENT, 姓名 TEXT, 电话 TEXT, 查询结果 TEXT);
INSERT INTO Visitor VALUES
  (1, '张三', '13800000001', '已录取'),
  (2, '李四', '13800000002', '待审核'),
  (3, '王五', '13800000003', '未录取');
