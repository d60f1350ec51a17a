namespace LogoutManager
{
    /// <summary>What the logout job asks of its window's model while it closes the processes.</summary>
    interface IManagerHelper
    {
        /// <summary>False while a question is shown, so that the closing processes are not brought over it.</summary>
        bool isBringProcesses { get; }
    }
}
