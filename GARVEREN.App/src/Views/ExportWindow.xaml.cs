/*
 * Code-behind for the export window that only loads its XAML layout.
 */
using System.Windows;

namespace GARVEREN.App.Views
{
    public partial class ExportWindow : Window
    {
        public ExportWindow()
        {
            InitializeComponent();
        }
    }
}
