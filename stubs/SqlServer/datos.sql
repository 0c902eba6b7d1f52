-- Sample data for the SQL Server stand-in: catalogs, positions and their suffixes.
INSERT INTO catalogo (idcatalogo, descripcion, sufijoAA) VALUES ('A1', 'Indumentaria', NULL), ('B2', 'Calzado', NULL)
GO
INSERT INTO ncm (POSICION_ARANCELARIA, [001], [002]) VALUES
('6109.10.00.100K', '6109.10.00', '100'),
('6203.42.00.110W', '6203.42.00', '110'),
('6403.99.90.900R', '6403.99.90', '900'),
('8471.30.12.000A', '8471.30.12', '000')
GO
INSERT INTO sufijos (SIM, SUFIJO, NORMA, DETALLE) VALUES
('6109.10.00.100K', 'AA', 'Res. 5/2018', 'MARCA'),
('6109.10.00.100K', 'ZA', 'Res. 5/2018', 'CANTIDAD DE PRENDAS'),
('6109.10.00.100K', 'TA01', 'Res. 5/2018', 'ALGODON'),
('6109.10.00.100K', 'TA02', 'Res. 5/2018', 'POLIESTER'),
('6203.42.00.110W', 'AA', 'Res. 5/2018', 'MARCA'),
('6203.42.00.110W', 'AB', 'Res. 5/2018', 'MODELO'),
('6403.99.90.900R', 'AA', 'Res. 5/2018', 'MARCA'),
('6403.99.90.900R', 'CU01', 'Res. 5/2018', 'CUERO'),
('6403.99.90.900R', 'CU02', 'Res. 5/2018', 'SINTETICO'),
('8471.30.12.000A', 'AA', 'Res. 5/2018', 'MARCA'),
('8471.30.12.000A', 'ZB', 'Res. 5/2018', 'MEMORIA EN GB')
GO
