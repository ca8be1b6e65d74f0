// Stand-in for the framework's service controller, compiled into the program in place of the
// System.ServiceProcess assembly: Mono's controller for Unix throws NotImplementedException as
// soon as a service name is set. These machines have no service manager holding the scanning
// agent's service, so, like the real controller asked for a service that is not installed, every
// query and command about a service throws InvalidOperationException.
using System;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7,
    }

    public class ServiceController
    {
        public string MachineName { get; set; }
        public string ServiceName { get; set; }

        public ServiceControllerStatus Status
        {
            get { throw NotFound(); }
        }

        public void Start()
        {
            throw NotFound();
        }

        public void Stop()
        {
            throw NotFound();
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            throw NotFound();
        }

        private Exception NotFound()
        {
            return new InvalidOperationException("Service " + ServiceName + " was not found on computer '" + MachineName + "'.");
        }
    }
}
