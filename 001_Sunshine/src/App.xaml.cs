using System.Windows.Controls;

namespace Sunshine
{
    // Interaktionslogik für App.xaml
    public partial class App : System.Windows.Application
    {        
    }
}
