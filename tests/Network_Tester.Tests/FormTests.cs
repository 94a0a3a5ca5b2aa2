/*
 * Two window checks through FormHost. The first checks that the title is built from the entry
 * assembly's version and that the icon is fully transparent. The second checks that the four proxy
 * fields follow the proxy check box, both when it is checked and when it is unchecked.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Network_Tester.Tests
{
    public class FormTests
    {
        [Fact]
        public void WindowOpensWithTitleAndIcon()
        {
            using( FormHost host = new FormHost() )
            {
                Assert.Equal( "PeldaZo Network Connectivity Tester " + Assembly.GetEntryAssembly().GetName().Version, host.OnUi( () => host.Form.Text ) );

                // The blank placeholder icon, not Mono's default one..
                Bitmap icon = host.OnUi( () => host.Form.Icon.ToBitmap() );
                Assert.Equal( 16, icon.Width );
                // Tests all 16 by 16 pixels: i % 16 is the column and i / 16 the row, so i = 17
                // checks pixel (1, 1). Only the width is asserted, so a taller icon would make
                // GetPixel throw.
                Assert.True( Enumerable.Range( 0, 256 ).All( i => icon.GetPixel( i % 16, i / 16 ).A == 0 ) );
            }
        }

        [Fact]
        public void ProxyCheckBoxShowsAndHidesProxyFields()
        {
            using( FormHost host = new FormHost() )
            {
                string[] fields = { "lblProxyHost", "txtProxyHost", "lblProxyPort", "txtProxyPort" };

                host.OnUi( () => host.Get<CheckBox>( "chkUseProxy" ).Checked = true );
                Assert.All( fields, f => Assert.True( host.OnUi( () => host.Get<Control>( f ).Visible ), f ) );

                host.OnUi( () => host.Get<CheckBox>( "chkUseProxy" ).Checked = false );
                Assert.All( fields, f => Assert.False( host.OnUi( () => host.Get<Control>( f ).Visible ), f ) );
            }
        }
    }
}
