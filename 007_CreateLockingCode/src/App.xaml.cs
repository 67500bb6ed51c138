namespace CreateLockingCode;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App
{

}
