using System.Windows;

namespace TestApp2
{
    public partial class App : Application
    {
    }
}
