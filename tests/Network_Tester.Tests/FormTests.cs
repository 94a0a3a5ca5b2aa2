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
                Assert.Equal( "PeldaZo Network Connectivity Tester " + Assembly.GetEntryAssembly().GetName().Version, host.Form.Text );
                Assert.Equal( 16, host.Form.Icon.Width );
            }
        }

        [Fact]
        public void ProxyCheckBoxShowsAndHidesProxyFields()
        {
            using( FormHost host = new FormHost() )
            {
                string[] fields = { "lblProxyHost", "txtProxyHost", "lblProxyPort", "txtProxyPort" };

                host.OnUi( () => host.Get<CheckBox>( "chkUseProxy" ).Checked = true );
                host.OnUi( () => Assert.All( fields, f => Assert.True( host.Get<Control>( f ).Visible, f ) ) );

                host.OnUi( () => host.Get<CheckBox>( "chkUseProxy" ).Checked = false );
                host.OnUi( () => Assert.All( fields, f => Assert.False( host.Get<Control>( f ).Visible, f ) ) );
            }
        }
    }
}
