using System.Windows;

namespace _20131004_TicketThinkgeo
{
    public partial class App : Application
    {
    }
}
