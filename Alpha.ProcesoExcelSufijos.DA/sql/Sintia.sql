-- Tables and procedure of the SINTIA database that SintiaDA and ProcesoExcelSufijosDA use.
CREATE TABLE [dbo].[catalogo] (
    [idcatalogo] nvarchar(20) NOT NULL PRIMARY KEY,
    [descripcion] nvarchar(100) NULL,
    [sufijoAA] nvarchar(50) NULL
)
GO
CREATE TABLE [dbo].[ncm] (
    [POSICION_ARANCELARIA] nvarchar(15) NOT NULL PRIMARY KEY,
    [001] nvarchar(10) NOT NULL,
    [002] nvarchar(3) NOT NULL
)
GO
CREATE TABLE [dbo].[sufijos] (
    [SIM] nvarchar(15) NOT NULL,
    [SUFIJO] nvarchar(4) NOT NULL,
    [NORMA] nvarchar(50) NULL,
    [DETALLE] nvarchar(200) NULL,
    PRIMARY KEY ([SIM], [SUFIJO])
)
GO
CREATE TABLE [dbo].[catarticulos] (
    [IdCatalogo] nvarchar(20) NOT NULL,
    [IDARTICULO] nvarchar(50) NOT NULL,
    [ncm] nvarchar(15) NULL,
    [Sufijos] nvarchar(500) NULL,
    PRIMARY KEY ([IdCatalogo], [IDARTICULO])
)
GO
CREATE TABLE [dbo].[CamposSufijosExcel] (
    [NCM] nvarchar(15) NOT NULL,
    [Sufijo] nvarchar(4) NOT NULL,
    [Columna] nvarchar(100) NULL,
    [PorDefecto] bit NOT NULL,
    [MatcheoValoresVerdaderos] int NULL,
    PRIMARY KEY ([NCM], [Sufijo])
)
GO
CREATE TABLE [dbo].[ValoresVerdaderosSufijosExcel] (
    [NCM] nvarchar(15) NOT NULL,
    [Sufijo] nvarchar(4) NOT NULL,
    [ValorVerdadero] nvarchar(100) NOT NULL
)
GO
CREATE PROCEDURE [dbo].[ObtenerSufijos] @Posicion nvarchar(15) AS
SELECT SIM, SUFIJO, NORMA, DETALLE FROM [dbo].[sufijos] WHERE SIM = @Posicion ORDER BY SUFIJO
GO
