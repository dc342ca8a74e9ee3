/*
 * Runs as a Windows service that periodically syncs employee data and then attendance data through
 * FPDHandler on a background thread. OnStart starts a timer, and each tick starts a new worker
 * thread only if the previous one has finished. The worker runs the two syncs in order and logs
 * their errors separately. OnStop stops the timer and aborts the current worker.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using rewrini;
using FPDLib;
namespace FPDServer
{
    public class Service1 : ServiceBase
    {
        public static INIFile INI = new INIFile(@"data/config.ini");
        /// <summary>
        ///     Thread for Upload
        /// </summary>
        private Thread _thread;

        Thread _threadatten;
        // Create timer classes.
        System.Timers.Timer _timerfpd = new System.Timers.Timer();
        System.Timers.Timer _timeratten = new System.Timers.Timer();

        private IContainer components = null;

        public Service1()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // Points the working directory at the executable's folder, so the relative config
                // path resolves there rather than in the service host's directory.
                System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

                _timerfpd.Elapsed += _timerfpd_Elapsed;
                // The interval is in milliseconds; a missing or non-numeric value throws here, so
                // the timer is never enabled and the error is only logged.
                _timerfpd.Interval = Convert.ToInt64(INI.Read("FPD", "intervalemp"));
                _timerfpd.Enabled = true;
                _timerfpd.Start();

                // The thread is created but not started, so the first tick finds it not alive and
                // launches a fresh one instead of hitting a null reference.
                _thread = new Thread(WorkerFPD);
                _thread.Name = "My Worker Thread";
                MC.writetxt("FPD Service started");
            }
            catch (Exception ex)
            {
                MC.writetxt(ex.ToString());
            }
        }

        private void _timerfpd_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Skips a tick when the previous sync is still running, so runs never overlap.
            if (!_thread.IsAlive)
            {
                MC.writetxt("Upload Emp Process Started");

                _thread = new Thread(WorkerFPD);
                _thread.Start();
            }
            else
            {
                MC.writetxt("FPD Process already Running");
            }
        }

        private void WorkerFPD()
        {
            try
            {
                FPDHandler.SyncEmp();

            }
            catch (Exception ex)
            {
                MC.writetxt("Employee - " + ex.ToString());

            }
            // A separate try block lets attendance sync still run after an employee sync failure.
            try
            {
                FPDHandler.SyncAtten();
            }
            catch (Exception ex)
            {
                MC.writetxt("Attendance - " + ex.ToString());
            }


        }


        protected override void OnStop()
        {
            _timerfpd.Stop();
            if (_thread != null)
            {
                _thread.Abort();
            }
            MC.writetxt("Service Stoped");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }
}
