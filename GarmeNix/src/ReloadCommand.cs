using System;
using System.Threading.Tasks;

namespace GarmeNix
{
    /// <summary>A command that reloads a screen's data from the server.</summary>
    public class ReloadCommand
    {
        readonly Action reload;

        public ReloadCommand(Action reload) => this.reload = reload;

        public Task Execute()
        {
            reload();
            return Task.CompletedTask;
        }
    }
}
