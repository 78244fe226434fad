/*
 * Debug window that shows processor counts, cores per processor, the speed from BIOSFunctions and
 * a growing log of per-instance processor load. The constructor fills the controls once and then
 * starts a timer whose ticks repeat DoUpdate. DoUpdate compares each counter instance's new sample
 * with the one kept from the previous update.
 */
using System;
using System.Management;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;


namespace GALVEFEN.Scripts.Utilities
{
	public partial class CPUSpeedForm : Form
	{

        public Timer ticker = new Timer();

        /// <summary>
        /// Holds the last sample per counter instance and is kept between ticks, so each reading
        /// spans the time since the previous update.
        /// </summary>
        private readonly Dictionary<string, CounterSample> baseDictionary = new Dictionary<string, CounterSample>();

        public CPUSpeedForm()
        {
            // The controls must exist before DoUpdate and DOCPUSpeedTest write to them.
            InitializeComponent();
            DoUpdate();
            DOCPUSpeedTest();
            InitTimer();

        }

        public void InitTimer() 
        {
            ticker.Tick += new EventHandler(ticker_Tick);
            ticker.Interval = 200; // (1000 = 1 Second)
            ticker.Enabled = true;
            ticker.Start();
        }

        public int GetSpeed() 
        {
            return BIOSFunctions.CPUSpeed();        
        }  

        public void ticker_Tick(object sender, EventArgs e)
        {
            DoUpdate();
        }

        public void DoUpdate()
        {
            statusUpdateOnTimer.Items.Clear();
            statusUpdateOnTimer.Items.Add("Updating");

            lblCurrentSpeed.Text = GetSpeed().ToString();

            PerformanceCounter cpuCounter = new PerformanceCounter("Processor Information", "% Processor Time");

            var category = new PerformanceCounterCategory("Processor Information");
            var instances = category.GetInstanceNames();

            // This first pass only seeds a baseline for instances not seen before, so their first
            // reading compares two samples taken moments apart.
            foreach (var instance in instances)
            {
                cpuCounter.InstanceName = instance;
                if (!baseDictionary.ContainsKey(instance))
                    baseDictionary.Add(instance, cpuCounter.NextSample());
            }
          
            int sum=0;

            foreach (var instance in instances)
            {
                cpuCounter.InstanceName = instance;
                lstProcessorTime.Items.Add(String.Format("{0} - {1:f}", instance, Calculate(baseDictionary[instance], cpuCounter.NextSample())));
                // A fresh sample becomes the next baseline. Items are appended on each update and
                // never cleared, so the list keeps growing.
                baseDictionary[instance] = cpuCounter.NextSample();
                sum++;
            }
            cpuCounter.Dispose();

            // Scrolls so the latest batch is in view. With 3 instances after two updates there are
            // 6 items, and TopIndex becomes 6 - 3 - 1 = 2.
            lstProcessorTime.TopIndex = lstProcessorTime.Items.Count - sum-1;

            statusUpdateOnTimer.Items.Clear();
            statusUpdateOnTimer.Items.Add("Next Updating " + DateTime.Now.AddSeconds(2).ToString("dd:MM:yy HH:mm:ss"));
        }

        public void DOCPUSpeedTest()
        {
            // Number of Processors
            System.Management.ManagementBaseObject mboMain;
            ManagementObjectSearcher myComputerObject = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");

            foreach (ManagementObject mNoOfProcessor in myComputerObject.Get())
            {
                mboMain = mNoOfProcessor;

                // Number Of Processors
                lblNumberOfProcessors.Text = mboMain["NumberOfProcessors"].ToString();
            }

            //Number of Cores
            int i=0;  int j=1;
            ManagementObjectSearcher myCoresObject = new ManagementObjectSearcher("Select * from Win32_Processor");
            foreach (ManagementObject mCores in myCoresObject.Get())
            {
                mboMain = mCores;

                // Number Of Cores
                lstNumberOfCores.Items.Add(String.Format("Processor {0} : {1}", j.ToString(), mboMain["NumberOfCores"].ToString()));
                // i totals the cores over all processors, while j numbers the processors from 1
                // for the list text.
                i = i + int.Parse(mboMain["NumberOfCores"].ToString());
                j++;
            }

            foreach (ManagementObject mSpeed in myComputerObject.Get())
            {
                mboMain = mSpeed;
            }
        }

        /// <summary>
        /// Reports 100 minus the raw counter's growth as a share of the elapsed 100-ns time. A rise
        /// of 2,000,000 over 10,000,000 gives 100 * (1 - 0.2) = 80. Equal timestamps give 0 instead
        /// of dividing by zero.
        /// </summary>
        public double Calculate(CounterSample oldSample, CounterSample newSample)
        {
            var deltaValue = newSample.RawValue - oldSample.RawValue;
            var deltaTime = newSample.TimeStamp100nSec - oldSample.TimeStamp100nSec;

            return (deltaTime == 0) ? 0 : 100 * (1 - (double)deltaValue / (double)deltaTime);
        }

	}
}
