using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Network_Tester.Tests
{
    /// <summary>
    /// Runs a frmTestNetworkConnectivity on a UI thread of its own, as Program does, and reaches its controls by name.
    /// </summary>
    public sealed class FormHost : IDisposable
    {
        public FormHost()
        {
            ManualResetEvent shown = new ManualResetEvent( false );
            Thread ui = new Thread( () =>
            {
                Form = new frmTestNetworkConnectivity();
                Form.Shown += ( s, e ) => shown.Set();
                Application.Run( Form );
            } );
            ui.SetApartmentState( ApartmentState.STA );
            ui.IsBackground = true;
            ui.Start();
            Assert.True( shown.WaitOne( 30000 ), "the window did not open" );
        }

        public frmTestNetworkConnectivity Form { get; private set; }

        public T Get<T>( string name ) where T : Control
        {
            return (T) Form.Controls.Find( name, true )[ 0 ];
        }

        public void OnUi( Action action )
        {
            Form.Invoke( action );
        }

        public void Dispose()
        {
            OnUi( () => Form.Close() );
        }
    }
}
