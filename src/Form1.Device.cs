/*
 * Runs the USB HID side of the anemometer form: it registers for device notifications, receives
 * reports and turns their bytes into readings for the labels, charts and grid. Live reports,
 * marked '0' in their second byte, are queued onto the UI thread and decoded one at a time by
 * ValueUpdate. Stored-record reports, marked '1', are only collected in AllList after ReadRecode
 * resets the counters and sends the download command. Once enough packets have arrived,
 * UpdateInvokeFunc feeds them 64 bytes at a time to ValueUpdateRecode. OpenEn, set on device
 * arrival and cleared on removal, decides whether the start button may be enabled, and the byte
 * helpers and unit converters at the end serve both decoders.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web;
using UsbLibrary;
using System.Data.OleDb;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using System.IO.Ports;

namespace AnemometerApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Puts the window into live measuring mode. The display panel, menus and export button are
        /// turned on, while the start button is turned on only if OpenEn shows that a device has
        /// arrived and has not been removed since.
        /// </summary>
        public void intoMeature()
        {
            //进入测量状态改变按钮图片状态
            panelStart.Hide();
            panelStart.Enabled = false;
            panelDisplay.Enabled = true;
            importToolStripMenuItem.Enabled = true;
            exportToolStripMenuItem.Enabled = true;
            startPageToolStripMenuItem.Enabled = true;
            langToolStripMenuItem.Enabled = true;
            langToolStripMenuItem.DropDown.AllowDrop = true;
            toolStripMenuItemEnglish.Enabled = true;
            toolStripMenuItemChinese.Enabled = true;
            toolStripMenuItemFChinese.Enabled = true;
            btExport.BackgroundImage = Properties.Resources.export;
            btExport.BackgroundImageLayout = ImageLayout.Zoom;
            btExport.Enabled = true;
            if (OpenEn)
            {
                btStartTimer.BackgroundImage = Properties.Resources.start;
                btStartTimer.BackgroundImageLayout = ImageLayout.Zoom;
                btStartTimer.Enabled = true;
            }

            // Only these three language codes set a caption; any other setting leaves btClose.Text
            // as it was. The same holds for each language chain below.
            if (Properties.Settings.Default.DefaultLanguage == "en-US")
            {
                btClose.Text = "   Close RT-Measure";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
            {
                btClose.Text = "  关闭-实时测量";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
            {
                btClose.Text = "  關閉-實時測量";
            }


        }
        /// <summary>
        /// Starts a download of stored records. It resets every counter that usb_OnDataRecieved and
        /// ValueUpdateRecode depend on, then sends the request, so it must run before the first
        /// stored packet comes in.
        /// </summary>
        public void ReadRecode()
        {
            // First makes ValueUpdateRecode treat the next 64-byte block as the header holding the
            // count. Firsttemp lets the receive handler read the count once, and CountNum counts
            // stored packets received.
            First = true;
            CountNumber = 0;
            CountNum = 0;
            TotalNumber = 0;
            Firsttemp = true;
            // Clearing AllList keeps bytes from an earlier download out of this one's 64-byte
            // slicing.
            AllList.Clear();
            //单位改变时更改对应曲线
            chart1.ChartAreas[0].AxisY.Title = UnitVel[0];
            chart3.ChartAreas[0].AxisY.Title = UnitTemp[0] + "/%RH";

            if (Properties.Settings.Default.DefaultLanguage == "en-US")
            {
                btClose.Text = "  Close Dev-Storage";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
            {
                btClose.Text = "  关闭-仪表存储";
            }
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
            {
                btClose.Text = "  關閉-儀表存儲";
            }

            ClearBuffer();
            panelStart.Hide();
            panelStart.Enabled = false;
            // The display panel and start button stay disabled while stored records are read, so
            // live measuring cannot begin during the download.
            panelDisplay.Enabled = false;
            importToolStripMenuItem.Enabled = true;
            exportToolStripMenuItem.Enabled = true;
            startPageToolStripMenuItem.Enabled = true;
            langToolStripMenuItem.DropDown.AllowDrop = true;
            btExport.BackgroundImage = Properties.Resources.export;
            btExport.BackgroundImageLayout = ImageLayout.Zoom;
            btExport.Enabled = true;

            btStartTimer.BackgroundImage = Properties.Resources.start_gray;
            btStartTimer.BackgroundImageLayout = ImageLayout.Zoom;
            btStartTimer.Enabled = false;

            langToolStripMenuItem.Enabled = true;
            toolStripMenuItemEnglish.Enabled = true;
            toolStripMenuItemChinese.Enabled = true;
            toolStripMenuItemFChinese.Enabled = true;
            try
            {
                byte[] OutCache;
                // The report is 65 bytes with byte 0 left at zero, and the command sits in bytes 1
                // and 2.
                OutCache = new byte[65];

                OutCache[1] = 82;//R
                OutCache[2] = 49;//1

                usb.SpecifiedDevice.SendData(OutCache);

                // The failure text is shown right after sending. UpdateInvokeFunc replaces it with
                // the receiving and success texts once enough packets arrive, so it stays only if
                // the download never completes.
                if (Properties.Settings.Default.DefaultLanguage == "en-US")
                    labelMark.Text = "Receive Fail";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                    labelMark.Text = "接收失败";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                    labelMark.Text = "接收失敗";

            }
            catch (Exception)
            {
                // Any exception from the send is reported as a disconnected device. The counters
                // and controls above have already been reset by then.
                string mess = "Device is disconnected.";
                if (Properties.Settings.Default.DefaultLanguage == "en-US") mess = "Device is disconnected！";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-CN") mess = "设备未连接！";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") mess = "設備未連接！";
                MessageBox.Show(mess);
            }

        }
        // When the form is created, we register for USB 
        // plug and play messages
        protected override void OnHandleCreated(EventArgs e)
        {
            // OnHandleCreated runs each time the window handle is created, so registration is
            // repeated for a recreated handle.
            base.OnHandleCreated(e);
            usb.RegisterHandle(Handle);
        }

        // The WndProc method for Form1.
        protected override void WndProc(ref Message m)
        {
            // The USB component sees every window message first, and the normal form handling
            // still runs for all of them.
            usb.ParseMessages(ref m);
            base.WndProc(ref m);	// pass message on to base form
        }

        // This event occurs when a report is recieved on the HID class device
        private void usb_OnDataRecieved(object sender, DataRecievedEventArgs args)
        {
            List<byte> listtemp =new List<byte>(args.data);
            // List.Remove takes out the first element whose value is 0, not the element at index
            // 0, and later bytes shift down one place. The indexes below count on that shifted
            // list.
            listtemp.Remove(0);
            // 49 is '1', the mark of a stored-record packet.
            if (listtemp[1] == 49) 
            {
                if (Firsttemp) 
                {
                    Firsttemp = false;
                    // The first stored packet carries the record count low byte first in bytes 2..3,
                    // e.g. 0x0A,0x00 gives 10. ReadRecode resets Firsttemp, so each download reads
                    // the count once.
                    TotalNumber = int.Parse(BytetostringS(listtemp[3], listtemp[2]));
                }
                // CountNum counts stored packets since ReadRecode, and the check below compares it
                // with the record count.
                CountNum++;
                // The whole packet, command bytes included, is appended. UpdateInvokeFunc later
                // cuts AllList back into 64-byte packets in arrival order.
                AddList(listtemp);
            }
            else if (listtemp[1] == 48)
            {
                // 48 is '0', a live reading. BeginInvoke queues the decode on the form's UI
                // thread, and each call captures its own listtemp.
                this.BeginInvoke(new EventHandler((object e, EventArgs j) => { UpdateInvokeFunc(listtemp); }));
            }

            // A stored packet has four 16-byte slots, but the first packet spends one slot on the
            // count. With TotalNumber 10 this fires at the third packet (12 > 10), which gives 3 +
            // 4 + 4 = 11 slots. Live packets leave CountNum at 0, so with TotalNumber 0 the test
            // stays false.
            if (CountNum * 4 > TotalNumber)
            {
                CountNum = 0;
                this.BeginInvoke(new EventHandler((object e, EventArgs j) => { UpdateInvokeFunc(); }));
            }
        }
        // 功能： 添加数组
        void AddList(List<byte> TempList)
        {
            // Appends in arrival order. Nothing else adds to AllList in this file.
            AllList.AddRange(TempList);

        }

        /// <summary>
        /// Runs on the UI thread and decodes the whole buffered download before returning.
        /// CountNumber is reset here as well as in the header branch of ValueUpdateRecode.
        /// </summary>
        private void UpdateInvokeFunc()
        {
            // One 64-byte buffer is reused for every packet, and ValueUpdateRecode only reads it.
            byte[] tempRecvValues = new byte[64];
            //Storage
            CountNumber = 0;
            if (Properties.Settings.Default.DefaultLanguage == "en-US") labelMark.Text = "Receiving";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN") labelMark.Text = "接收中";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") labelMark.Text = "接收中";
            //save new file
            SaveFilePath = null;
            // A null SaveFilePath marks the downloaded data as not yet saved, and the first tab
            // shows "*." as its title.
            SaveFiles = "*.";
            tabControl1.TabPages[0].Text = SaveFiles;

            progressBar1.Value = 0;
            // Three 64-byte packets (192 bytes) give a maximum of 4, and the loop raises the value
            // to 3.
            progressBar1.Maximum = AllList.Count / 64 + 1;
            this.UseWaitCursor = true;
            // DoEvents lets the "Receiving" text and wait cursor paint before the loop below
            // blocks the UI thread.
            Application.DoEvents();
            while (true)
            {
                // Each pass copies the first 64 bytes, decodes them and removes them. The loop
                // relies on AllList holding whole 64-byte packets and stops only when the list is
                // empty.
                if (AllList.Count > 0)
                {
                    for (int i = 0; i < 64; i++)
                    {
                        tempRecvValues[i] = AllList[i];
                    }
                    ValueUpdateRecode(tempRecvValues);
                    AllList.RemoveRange(0, 64);//移除已经读取的数据
                    progressBar1.Value += 1;
                }
                else
                {
                    AllList.Clear();
                    break;
                }
            }
            if (Properties.Settings.Default.DefaultLanguage == "en-US") labelMark.Text = "Receive Successfully";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN") labelMark.Text = "接收成功";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") labelMark.Text = "接收成功";
            // The status label is greyed out after a finished download, and nothing in this file
            // turns it back on.
            labelMark.Enabled = false;
            progressBar1.Value = 0;
            this.UseWaitCursor = false;
            dataGridView.UseWaitCursor = false;
            dataGridView.Cursor = Cursors.Default;
            Application.DoEvents();
        }

        // Live readings and erase replies
        private void UpdateInvokeFunc(List<byte> packet)
        {
            // Live readings and erase replies go through the same decoder as arrays.
            ValueUpdate(packet.ToArray());
        }

        // This event occurs when a report is sent to the HID class device
        private void usb_OnDataSend(object sender, EventArgs e)
        {
        }

        // This event occurs when a device is attached to the system
        private void usb_OnDeviceArrived(object sender, EventArgs e)
        {
        }

        // This event occurs when a device is removed from the system
        private void usb_OnDeviceRemoved(object sender, EventArgs e)
        {
        }

        // This event occurs when the specified USB device is attached to the system
        private void usb_OnSpecifiedDeviceArrived(object sender, EventArgs e)
        {
            // The arrival handler asks the USB component to check the device, then reports it as
            // connected.
            usb.CheckDevicePresent();

            //上位机显示连接到设备

            labelState.Text = "";
            // Sleep blocks the calling thread for 300 ms between clearing the label and setting
            // the new text.
            System.Threading.Thread.Sleep(300);

            if (Properties.Settings.Default.DefaultLanguage == "en-US")
                labelState.Text = "Connected";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                labelState.Text = "已连接设备";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                labelState.Text = "已連接設備";

            // OpenEn is what intoMeature checks before enabling the start button.
            OpenEn = true;
            // The start and stop buttons change only in measuring mode while timerSend is idle:
            // start is enabled and stop greyed out.
            if (MeasureFlag && timerSend.Enabled == false)
            {
                btStartTimer.BackgroundImage = Properties.Resources.start;
                btStartTimer.BackgroundImageLayout = ImageLayout.Zoom;
                btStartTimer.Enabled = true;

                btStop.BackgroundImage = Properties.Resources.stop_gray;
                btStop.BackgroundImageLayout = ImageLayout.Zoom;
                btStop.Enabled = false;
            }


        }

        // This event occurs when the specified USB device is removed from the system
        private void usb_OnSpecifiedDeviceRemoved(object sender, EventArgs e)
        {
            //由线程调用的控件清除的方法
            if (this.InvokeRequired)
            {
                // Calls from another thread are sent through Invoke to the UI thread, which runs
                // this same handler again. The return keeps the body from running twice.
                this.Invoke(new EventHandler(usb_OnSpecifiedDeviceRemoved), new object[] { sender, e });
                return;
            }

            // The USB component and the send timer are disposed, and OpenEn is cleared so
            // intoMeature no longer enables the start button.
            usb.Dispose();
            OpenEn = false;
            timerSend.Stop();
            timerSend.Enabled = false;
            timerSend.Dispose();

            //上位机显示未连接设备

            labelState.Text = "";
            System.Threading.Thread.Sleep(300);

            if (Properties.Settings.Default.DefaultLanguage == "en-US")
                labelState.Text = "Disconnected";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                labelState.Text = "未连接设备";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                labelState.Text = "未連接設備";

            // Without a device, start and stop are greyed out, while file, config, view and menu
            // controls are all enabled so stored data can still be opened, saved and exported.
            btStop.BackgroundImage = Properties.Resources.stop_gray;
            btStop.BackgroundImageLayout = ImageLayout.Zoom;
            btStop.Enabled = false;

            btStartTimer.BackgroundImage = Properties.Resources.start_gray;
            btStartTimer.BackgroundImageLayout = ImageLayout.Zoom;
            btStartTimer.Enabled = false;

            btImport.BackgroundImage = Properties.Resources.import;
            btImport.BackgroundImageLayout = ImageLayout.Zoom;
            btImport.Enabled = true;

            btExport.BackgroundImage = Properties.Resources.export;
            btExport.BackgroundImageLayout = ImageLayout.Zoom;
            btExport.Enabled = true;

            btConfig.BackgroundImage = Properties.Resources.config;
            btConfig.BackgroundImageLayout = ImageLayout.Zoom;
            btConfig.Enabled = true;

            btOpen.BackgroundImage = Properties.Resources.open;
            btOpen.BackgroundImageLayout = ImageLayout.Zoom;
            btOpen.Enabled = true;

            btQuit.BackgroundImage = Properties.Resources.quit;
            btQuit.BackgroundImageLayout = ImageLayout.Zoom;
            btQuit.Enabled = true;

            btClear.BackgroundImage = Properties.Resources.clear;
            btClear.BackgroundImageLayout = ImageLayout.Zoom;
            btClear.Enabled = true;

            btClose.BackgroundImage = Properties.Resources.close;
            btClose.BackgroundImageLayout = ImageLayout.Zoom;
            btClose.Enabled = true;

            btSave.BackgroundImage = Properties.Resources.save;
            btSave.BackgroundImageLayout = ImageLayout.Zoom;
            btSave.Enabled = true;

            toolStripMenuItem2.Enabled = true;
            settingtToolStripMenuItem.Enabled = true;

            checkBoxZoom1.Enabled = true;
            checkBoxZoom3.Enabled = true;

            saveasToolStripMenuItem.Enabled = true;
            AneToolStripMenuItem.Enabled = true;
            xlsToolStripMenuItem.Enabled = true;

            openToolStripMenuItem.Enabled = true;
            exportToolStripMenuItem.Enabled = true;
            importToolStripMenuItem.Enabled = true;
            startPageToolStripMenuItem.Enabled = true;

        }



        /// <summary>
        /// Decodes one live packet into the labels, the charts and a grid row. Erase replies and
        /// held readings return early without touching the charts or grid.
        /// </summary>
        private void ValueUpdate(byte[] val)
        {
            if (Properties.Settings.Default.DefaultLanguage == "en-US") labelState.Text = "Connected";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-CN") labelState.Text = "已连接设备";
            else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") labelState.Text = "已連接設備";

            // With no save path, the first tab keeps the unsaved "*." title.
            if (SaveFilePath == null)
            {
                SaveFiles = "*.";
                tabControl1.TabPages[0].Text = SaveFiles;
            }

            // 0x43 in the first byte is an erase reply, and only the status text changes.
            if (val[0] == 0x43)//C
            {
                if (Properties.Settings.Default.DefaultLanguage == "en-US") labelMark.Text = "Erase Successfully";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-CN") labelMark.Text = "擦除成功";
                else if (Properties.Settings.Default.DefaultLanguage == "zh-HK") labelMark.Text = "擦除成功";
            }
            else if (val[7] == 0x01)
            {
                // Byte 7 equal to 1 means hold. Only the Hold label is set, and all other readings
                // keep their last values.
                labelHold.Text = "Hold";
            }
            else
            {

                //测量状态
                labelHold.Text = "";
                //单位显示
                switch (val[24])
                {
                    // Byte 24 picks the Max, Avg or Min indicator, and any other value blanks it.
                    case 1:
                        labelMax.Text = "Max";
                        break;
                    case 2:
                        labelMax.Text = "Avg";
                        break;
                    case 3:
                        labelMax.Text = "Min";
                        break;
                    default:
                        labelMax.Text = "";
                        break;
                }

                // Live layout, all low byte first: speed in 2..3 with its unit in 4 and exponent in 5,
                // area in 18..21 with unit 22 and exponent 23, flow in 34..37 with unit 38 and
                // exponent 39, temperature signed in 50..51 with unit 52, humidity in 53..54,
                // direction in 55..56.
                Unitv4 = val[4];
                // Example: bytes 2 and 3 of 0xF4, 0x01 give "500". Exponent 2 makes 5.00, and unit
                // code 1 gives 5.00 × 3.6 = 18.0.
                string valuestring = BytetostringS(val[3], val[2]);
                int valuepow = val[5];
                double value = float.Parse(valuestring) / (float)Math.Pow(10.0, valuepow);
                double speed = fanUnitsConver(value, Unitv4);

                Unitv38 = val[38];
                // Four bytes with byte 37 the most significant: 0x00, 0x00, 0x30, 0x39 give 12345,
                // and exponent 1 makes 1234.5.
                valuestring = BytetostringU(val[37], val[36], val[35], val[34]);
                valuepow = val[39];
                double flowvalue = Double.Parse(valuestring) / Math.Pow(10.0, valuepow);
                // Multiplier 0 is passed here, so the chart and grid get the flow without the
                // X10/X100 division applied to the big label.
                double flow = liangUnitsConver(flowvalue, Unitv38, 0);

                Unitv52 = val[52];
                // The high byte is signed: 0xFF, 0x9C give -256 + 156 = -100, which the fixed one
                // decimal below makes -10.0.
                valuestring = BytetoSignedstring(val[51], val[50]);
                valuepow = 1;
                value = Double.Parse(valuestring) / Math.Pow(10.0, valuepow);
                double temperature = wenUnitsConver(value, Unitv52);

                // Humidity is unsigned tenths: 0x02, 0x3A give 570, which is 57.0 %RH.
                valuestring = BytetostringS(val[54], val[53]);
                valuepow = 1;
                double humidity = Double.Parse(valuestring) / Math.Pow(10.0, valuepow);

                Unitv22 = val[22];
                valuestring = BytetostringU(val[21], val[20], val[19], val[18]);
                valuepow = val[23];
                // Area uses its own exponent in byte 23. For example 2500 with exponent 3 is 2.5,
                // shown with the unit text picked by byte 22.
                double area = Double.Parse(valuestring) / Math.Pow(10.0, valuepow);
                valuestring = BytetostringS(val[56], val[55]);
                // Direction is an unsigned 16-bit value in degrees.
                int angle = Int32.Parse(valuestring);

                // Byte 6 selects the display mode: 0 shows velocity with temperature and humidity,
                // any other value shows flow with duct area.
                Unitv6 = val[6];//档位
                if (Unitv6 == 0)//风速
                {
                    if (Properties.Settings.Default.DefaultLanguage == "en-US")
                    {
                        labelfeng.Text = "Wind Velocity";
                        chart1.Series[0].Name = "Wind Velocity";
                    }
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                    {
                        labelfeng.Text = "风速";
                        chart1.Series[0].Name = "风速";
                    }
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                    {
                        labelfeng.Text = "風速";
                        chart1.Series[0].Name = "風速";
                    }

                    labelWing.Text = speed.ToString("F2");
                    // UnitVel is indexed by the raw unit byte, so it needs an entry for each unit
                    // code the device sends. UnitTemp, UnitFlow and UnitArea below work the same
                    // way.
                    labelUnit.Text = UnitVel[Unitv4];
                    if (Properties.Settings.Default.DefaultLanguage == "en-US")
                    {
                        labelAreaTemp.Text = "Temperature / Humidity";
                        chart3.Series[0].Name = "Temperature";
                        chart3.Series[1].Name = "Humidity";
                    }
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                    {
                        labelAreaTemp.Text = "温度 / 湿度";
                        chart3.Series[0].Name = "温度";
                        chart3.Series[1].Name = "湿度";
                    }
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                    {
                        labelAreaTemp.Text = "溫度 / 濕度";
                        chart3.Series[0].Name = "溫度";
                        chart3.Series[1].Name = "濕度";
                    }
                    labelArea.Text = temperature.ToString("F1") + UnitTemp[Unitv52];
                    labelT.Text = UnitTemp[Unitv52];
                    // The value texts already carry their units, so the separate unit labels are
                    // filled in but hidden.
                    labelT.Hide();
                    labelAreaUnit.Text = humidity.ToString("F1") + "%RH";
                    labelRH.Text = "%RH";
                    labelRH.Hide();
                    chart1.ChartAreas[0].AxisY.Title = UnitVel[Unitv4];
                    labelx100.Text = "";
                    label3max.Text = "";
                }
                else //风量
                {
                    // Byte 40 equal to 1 shows the "2/3V" mark next to the flow.
                    if (val[40] == 1) label3max.Text = "2/3V";
                    else label3max.Text = "";
                    if (Properties.Settings.Default.DefaultLanguage == "en-US")
                    {
                        labelfeng.Text = "Wind Flow";
                        chart1.Series[0].Name = "Wind Flow";
                        labelAreaTemp.Text = "Duct Area";
                    }
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-CN")
                    {
                        labelfeng.Text = "风量";
                        chart1.Series[0].Name = "风量";
                        labelAreaTemp.Text = "面积";
                    }
                    else if (Properties.Settings.Default.DefaultLanguage == "zh-HK")
                    {
                        labelfeng.Text = "風量";
                        chart1.Series[0].Name = "風量";
                        labelAreaTemp.Text = "面積";
                    }

                    // Example: a flow value of 12300 with unit 0 and multiplier byte 2 is divided
                    // by 100 and shown as "123.0".
                    labelWing.Text = liangUnitsConver(flowvalue, Unitv38, val[25]).ToString("F1");
                    labelUnit.Text = UnitFlow[Unitv38];
                    // Area uses the default number format, not a fixed number of decimals.
                    labelArea.Text = area.ToString() + UnitArea[Unitv22];
                    labelAreaUnit.Text = "";
                    // Byte 25 is the same multiplier passed to liangUnitsConver above, shown here
                    // as X10 or X100.
                    switch (val[25])
                    {
                        case 1:
                            labelx100.Text = "X10";
                            break;
                        case 2:
                            labelx100.Text = "X100";
                            break;
                        default:
                            labelx100.Text = "";
                            break;
                    }
                    labelT.Hide();
                    labelT.Text = UnitTemp[Unitv52];
                    labelRH.Hide();
                    labelRH.Text = "%RH";
                    chart1.ChartAreas[0].AxisY.Title = UnitFlow[Unitv38];
                }
                // labelRH.Text is "%RH" in both modes, so the axis title is the temperature unit
                // followed by "/%RH".
                chart3.ChartAreas[0].AxisY.Title = UnitTemp[Unitv52] + "/" + labelRH.Text;
                //风向
                int directionvalue = 0;
                // Eight 45° sectors centred on 0°, 45°, 90° and so on, with boundaries at 23, 68,
                // 113 and beyond. For example 100 gives sector 2 and 340 gives 0, and an angle of
                // 360 or more matches no branch and stays at 0.
                if (((angle >= 338) && (angle < 360)) || ((angle >= 0) && (angle < 23)))
                {
                    directionvalue = 0;
                }
                else if ((angle >= 23) && (angle < 68))
                {
                    directionvalue = 1;
                }
                else if ((angle >= 68) && (angle < 113))
                {
                    directionvalue = 2;
                }
                else if ((angle >= 113) && (angle < 158))
                {
                    directionvalue = 3;
                }
                else if ((angle >= 158) && (angle < 203))
                {
                    directionvalue = 4;
                }
                else if ((angle >= 203) && (angle < 248))
                {
                    directionvalue = 5;
                }
                else if ((angle >= 248) && (angle < 293))
                {
                    directionvalue = 6;
                }
                else if ((angle >= 293) && (angle < 338))
                {
                    directionvalue = 7;
                }
                // Direction must hold at least eight entries, one per sector index 0 to 7.
                labelAngle.Text = Direction[directionvalue] + angle.ToString() + "°";
                //测量结果
                string curtimestring = DateTime.Now.ToString("HH:mm:ss");
                // Live points use the wall-clock time as their label, while stored records use
                // their record number.
                UpdateChart(speed, flow, temperature, humidity, curtimestring);
                UpdateGridView(speed, flow, temperature, humidity, curtimestring, area, angle);
            }

        }
        // 功能： 结果更新
        private void ValueUpdateRecode(byte[] val)
        {
            // Decodes one 64-byte stored packet holding four 16-byte record slots. The first
            // packet after ReadRecode carries the record count in slot 1, and records stop being
            // added once CountNumber reaches TotalNumber.
            RecodeFlag = false;
            Unitv6 = 0;
            string valuestring;
            int valuepow;
            double value;
            double speed, flow, temperature, humidity;

            double area;
            int angle;
            string recordNumber;
            if (First)
            {
                // The count is low byte first in bytes 2 and 3, for example 0x0A, 0x00 for 10
                // records.
                TotalNumber = int.Parse(BytetostringS(val[3], val[2]));
                // A zero count returns with First still true, so the next packet is read as a
                // header again.
                if (TotalNumber == 0) return;
                // After the header, control skips slot 1 and continues with slot 2, so the first
                // packet yields at most three records.
                First = false;
                CountNumber = 0;
            }
            else
            {
                //第1组数据
                valuestring = BytetostringS(val[3], val[2]);
                // Slot 1 layout, low byte first: speed 2–3 in hundredths, area 4–7 (byte 7 most
                // significant), area unit 8, area exponent 9, signed temperature 10–11 and
                // humidity 12–13 in tenths, angle 14–15. Slots 2–4 repeat it at offsets 16, 32 and
                // 48.
                value = float.Parse(valuestring) / (float)Math.Pow(10.0, 2);//保留2位小数
                // Stored speed and temperature go through the converters with unit 0, which
                // returns them unchanged.
                speed = fanUnitsConver(value, 0);

                valuestring = BytetoSignedstring(val[11], val[10]);
                value = Double.Parse(valuestring) / Math.Pow(10.0, 1);//保留1位小数
                temperature = wenUnitsConver(value, 0);

                valuestring = BytetostringS(val[13], val[12]);
                value = Double.Parse(valuestring) / Math.Pow(10.0, 1);//保留1位小数
                humidity = value;

                // Unitv22 is a shared field, so it ends up holding the area unit of the last
                // record decoded.
                Unitv22 = val[8];
                valuestring = BytetostringU(val[7], val[6], val[5], val[4]);
                valuepow = val[9];
                area = Double.Parse(valuestring) / Math.Pow(10.0, valuepow);
                valuestring = BytetostringS(val[15], val[14]);
                angle = Int32.Parse(valuestring);

                // Flow per minute is speed times area in m²: 2.50 × 0.50 × 60 = 75.
                flow = speed * area * 60;
                switch (Unitv22)
                {
                    case 0:
                        break;
                    case 1://ft²
                        // Unit 1 turns the area from m² into ft² (1 m² = 10.7639 ft²) after flow
                        // is computed from it.
                        area = area * 10.7639;
                        break;
                }

                switch (Unitv22)
                {
                    case 0:
                        break;
                    case 1://ft²
                        // Unit 1 scales the flow by 35.3147, so the 75 from the example above
                        // becomes about 2648.6.
                        flow = flow * 35.3147;
                        break;
                }
                // Slots after the last counted record are ignored, and the return skips the
                // remaining slots of this packet.
                if (CountNumber < TotalNumber)
                {
                    // Records are numbered from 1 as chart labels, and the grid gets an empty time
                    // string.
                    recordNumber = (CountNumber + 1).ToString();
                    UpdateChart(speed, flow, temperature, humidity, recordNumber);
                    UpdateGridView(speed, flow, temperature, humidity, "", area, angle);
                    CountNumber += 1;
                    // DoEvents runs only while CountNumber is below the number of displayed grid
                    // rows. With 20 rows shown, the UI is repainted after each of the first 19
                    // records and not afterwards.
                    if (CountNumber < dataGridView.Rows.GetRowCount(DataGridViewElementStates.Displayed)) Application.DoEvents();
                }
                else
                {
                    return;
                }
            }

            //第2组数据
            valuestring = BytetostringS(val[19], val[18]);
            // Slot 2 holds bytes 16–31: speed 18–19, area 20–23, unit 24, exponent 25, temperature
            // 26–27, humidity 28–29, angle 30–31. This is the first record read from a header
            // packet.
            value = float.Parse(valuestring) / (float)Math.Pow(10.0, 2);//保留2位小数
            speed = fanUnitsConver(value, 0);

            valuestring = BytetoSignedstring(val[27], val[26]);
            value = Double.Parse(valuestring) / Math.Pow(10.0, 1);//保留1位小数
            temperature = wenUnitsConver(value, 0);

            valuestring = BytetostringS(val[29], val[28]);
            value = Double.Parse(valuestring) / Math.Pow(10.0, 1);//保留1位小数
            humidity = value;

            Unitv22 = val[24];
            valuestring = BytetostringU(val[23], val[22], val[21], val[20]);
            valuepow = val[25];
            area = Double.Parse(valuestring) / Math.Pow(10.0, valuepow);
            valuestring = BytetostringS(val[31], val[30]);
            angle = Int32.Parse(valuestring);

            flow = speed * area * 60;
            switch (Unitv22)
            {
                case 0:
                    break;
                case 1://ft²
                    area = area * 10.7639;
                    break;
            }

            switch (Unitv22)
            {
                case 0:
                    break;
                case 1://ft²
                    flow = flow * 35.3147;
                    break;
            }
            if (CountNumber < TotalNumber)
            {
                // In the header packet CountNumber is still 0 here, so this record is labelled
                // "1".
                recordNumber = (CountNumber + 1).ToString();
                UpdateChart(speed, flow, temperature, humidity, recordNumber);
                UpdateGridView(speed, flow, temperature, humidity, "", area, angle);
                CountNumber += 1;
                if (CountNumber < dataGridView.Rows.GetRowCount(DataGridViewElementStates.Displayed)) Application.DoEvents();
            }
            else
            {
                return;
            }
            //第3组数据
            valuestring = BytetostringS(val[35], val[34]);
            // Slot 3 holds bytes 32–47 in the same layout, with speed at 34–35 and angle at 46–47.
            value = float.Parse(valuestring) / (float)Math.Pow(10.0, 2);//保留2位小数
            speed = fanUnitsConver(value, 0);

            valuestring = BytetoSignedstring(val[43], val[42]);
            value = Double.Parse(valuestring) / Math.Pow(10.0, 1);//保留1位小数
            temperature = wenUnitsConver(value, 0);

            valuestring = BytetostringS(val[45], val[44]);
            value = Double.Parse(valuestring) / Math.Pow(10.0, 1);//保留1位小数
            humidity = value;

            Unitv22 = val[40];
            valuestring = BytetostringU(val[39], val[38], val[37], val[36]);
            valuepow = val[41];
            area = Double.Parse(valuestring) / Math.Pow(10.0, valuepow);
            valuestring = BytetostringS(val[47], val[46]);
            angle = Int32.Parse(valuestring);

            flow = speed * area * 60;
            switch (Unitv22)
            {
                case 0:
                    break;
                case 1://ft²
                    area = area * 10.7639;
                    break;
            }

            switch (Unitv22)
            {
                case 0:
                    break;
                case 1://ft²
                    flow = flow * 35.3147;
                    break;
            }
            if (CountNumber < TotalNumber)
            {
                recordNumber = (CountNumber + 1).ToString();
                UpdateChart(speed, flow, temperature, humidity, recordNumber);
                UpdateGridView(speed, flow, temperature, humidity, "", area, angle);
                CountNumber += 1;
                if (CountNumber < dataGridView.Rows.GetRowCount(DataGridViewElementStates.Displayed)) Application.DoEvents();
            }
            else
            {
                return;
            }

            //第4组数据
            valuestring = BytetostringS(val[51], val[50]);
            // Slot 4 is the last, bytes 48–63, so once it is handled the method ends without a
            // separate return.
            value = float.Parse(valuestring) / (float)Math.Pow(10.0, 2);//保留2位小数
            speed = fanUnitsConver(value, 0);

            valuestring = BytetoSignedstring(val[59], val[58]);
            value = Double.Parse(valuestring) / Math.Pow(10.0, 1);//保留1位小数
            temperature = wenUnitsConver(value, 0);

            valuestring = BytetostringS(val[61], val[60]);
            value = Double.Parse(valuestring) / Math.Pow(10.0, 1);//保留1位小数
            humidity = value;

            Unitv22 = val[56];
            valuestring = BytetostringU(val[55], val[54], val[53], val[52]);
            valuepow = val[57];
            area = Double.Parse(valuestring) / Math.Pow(10.0, valuepow);
            valuestring = BytetostringS(val[63], val[62]);
            angle = Int32.Parse(valuestring);

            flow = speed * area * 60;
            switch (Unitv22)
            {
                case 0:
                    break;
                case 1://ft²
                    area = area * 10.7639;
                    break;
            }

            switch (Unitv22)
            {
                case 0:
                    break;
                case 1://ft²
                    flow = flow * 35.3147;
                    break;
            }
            if (CountNumber < TotalNumber)
            {
                recordNumber = (CountNumber + 1).ToString();
                UpdateChart(speed, flow, temperature, humidity, recordNumber);
                UpdateGridView(speed, flow, temperature, humidity, "", area, angle);
                CountNumber += 1;
                if (CountNumber < dataGridView.Rows.GetRowCount(DataGridViewElementStates.Displayed)) Application.DoEvents();
            }
        }
        /// <summary>
        /// Unit 0 and any unknown code return the value unchanged, and codes 1 to 4 multiply by a
        /// fixed factor. For example 5.00 with code 2 gives 984.25.
        /// </summary>
        private double fanUnitsConver(double v, byte units)
        {
            //根据单位返回对应的数值
            double data = 0f;
            switch (units)
            {
                case 0://记录仪单位
                    return v;
                case 1://记录仪单位
                    data = 3.6;
                    break;
                case 2://记录仪单位
                    data = 196.85;
                    break;
                case 3://记录仪单位
                    data = 1.9438;
                    break;
                case 4://记录仪单位
                    data = 2.2369;
                    break;
                default:
                    units = 0;
                    return v;
            }

            return v * data;
        }

        /// <summary>
        /// The multiplier divides by 10 for 1 and by 100 for 2, and unit 1 also multiplies by
        /// 35.3147. For example 12345 with unit 1 and multiplier 2 gives about 4359.6.
        /// </summary>
        private double liangUnitsConver(double v, byte units, byte multiple)
        {
            double data = 0.0;
            double div = 1.0;
            //根据单位返回对应的数值
            switch (multiple)
            {
                case 1:
                    div = 10;
                    break;
                case 2:
                    div = 100;
                    break;
                default:
                    div = 1;
                    break;
            }
            switch (units)
            {
                case 0://记录仪单位
                    return v / div;
                case 1://记录仪单位
                    data = 35.3147;
                    break;
                default:
                    units = 0;
                    return v / div;
            }

            return v * data / div;
        }
        /// <summary>
        /// Unit 1 applies 1.8 × v + 32, so 25.0 becomes 77.0. Unit 0 and any unknown code return
        /// the value unchanged.
        /// </summary>
        private double wenUnitsConver(double v, byte units)
        {
            //根据单位返回对应的数值
            switch (units)
            {
                case 0://记录仪单位
                    return v;
                case 1://记录仪单位
                    v = 1.8 * v + 32;
                    break;
                default:
                    units = 0;
                    return v;
            }

            return v;
        }

        /// <summary>
        /// The first argument is the high byte, which is why callers pass the higher-indexed byte
        /// first: (0x01, 0xF4) gives "500", in the range 0 to 65535.
        /// </summary>
        private string BytetostringS(Byte val1, Byte val2)
        {
            return (val1 * 256 + val2).ToString();
        }
        private string BytetoSignedstring(Byte val1, Byte val2)
        {
            // The sbyte cast makes the high byte signed: (0xFF, 0x9C) gives "-100", in the range
            // -32768 to 32767.
            return ((sbyte)val1 * 256 + val2).ToString();
        }
        private string BytetostringU(Byte val1, Byte val2, Byte val3, Byte val4)
        {
            // Four bytes, most significant first: (0x00, 0x01, 0x86, 0xA0) gives "100000". The
            // result is returned as text and callers parse it back.
            UInt32 sum = ((UInt32)val1 << 24) + ((UInt32)val2 << 16) + ((UInt32)val3 << 8) + val4;
            return sum.ToString();
        }


    };
}
