using System.Windows;

namespace Tierrai
{
    public partial class App : Application
    {
    }
}
