<?xml version="1.0"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:template match="/DatabaseMapParameterCount">
		<html>
			<head><title>Unused Parameters</title></head>
			<body>
				<h1>Parameters no object uses</h1>
				<xsl:for-each select="MappedClass">
					<h2><xsl:value-of select="@Name" /></h2>
					<table border="1">
						<tr><th>Name</th><th>CodeName</th></tr>
						<xsl:for-each select="Parameter[@UseCount = 0]">
							<tr><td><xsl:value-of select="@Name" /></td><td><xsl:value-of select="@CodeName" /></td></tr>
						</xsl:for-each>
					</table>
				</xsl:for-each>
			</body>
		</html>
	</xsl:template>
</xsl:stylesheet>
