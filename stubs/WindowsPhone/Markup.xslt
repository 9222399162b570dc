<?xml version="1.0"?>
<!-- Stand-in for the phone SDK's markup compiler: writes the generated half of a view's x:Class. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
                xmlns:p="http://schemas.microsoft.com/winfx/2006/xaml/presentation">
  <xsl:output method="text"/>
  <xsl:param name="uri"/>
  <xsl:variable name="named" select="//p:*[@x:Name][not(ancestor::p:DataTemplate)]"/>
  <xsl:template match="/*">namespace <xsl:value-of select="substring-before(@x:Class, '.')"/>
{
    partial class <xsl:value-of select="substring-after(@x:Class, '.')"/>
    {
<xsl:for-each select="$named">        internal global::System.Windows.Controls.<xsl:value-of select="concat(local-name(), ' ', @x:Name)"/>;
</xsl:for-each>
        public void InitializeComponent()
        {
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri("<xsl:value-of select="$uri"/>", global::System.UriKind.Relative));
<xsl:for-each select="$named">            this.<xsl:value-of select="@x:Name"/> = (global::System.Windows.Controls.<xsl:value-of select="local-name()"/>)this.FindName("<xsl:value-of select="@x:Name"/>");
</xsl:for-each>        }
    }
}
</xsl:template>
</xsl:stylesheet>
