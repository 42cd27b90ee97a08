<?xml version="1.0"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:template match="/MapFactionGameObjectTypes">
		<html>
			<head><title>Map Object Audit</title></head>
			<body>
				<h1>Object types the maps use</h1>
				<table border="1">
					<tr><th>Type</th><th>Database</th></tr>
					<xsl:for-each select="*">
						<tr><td><xsl:value-of select="@Type" /></td><td><xsl:value-of select="@Database" /></td></tr>
					</xsl:for-each>
				</table>
			</body>
		</html>
	</xsl:template>
</xsl:stylesheet>
