/*
 * Shows one day of a driver's duty log as a step chart, lets the driver change duty status, sign
 * off days and move between dates, and reflects GPS and network status. Every change of the date
 * text sends an XML request for that day to a separate core-processor service through
 * StartService. Replies come back as broadcasts, and the nested receiver deserializes them to
 * redraw the chart, update the sign-off state and the title, and record whether a vehicle is
 * selected. State is shared through activity fields and the application object, which holds the
 * current date, the latest logs and the hours available. OnResume registers the receiver, starts
 * location updates and starts both timers; OnPause undoes each of them. The timers call Refresh
 * and the status check again on their own threads.
 */
using System;
using System.Drawing;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Android.Graphics;
using System.Linq;
using Android.Preferences;
using Android.Net;
using System.Text;
using System.Xml.Serialization;
using System.Timers;
using OxyPlot;
using OxyPlot.XamarinAndroid;
using System.Collections.Generic;
using System.Security;
using OxyPlot.Series;
using OxyPlot.Axes;
using Garnebex;

namespace wlandroidui
{
    /// <summary>
    /// The title's "--" stays until hours-available data is known, either from the application
    /// object in OnCreate or from an available-hours broadcast.
    /// </summary>
    [Activity(Label = "Available Hours Today: --",ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class GridActivity : Activity, ILocationListener
    {
        /// <summary>
        /// Points used by MyDialogFragment when its argument string holds no points.
        /// </summary>
        private System.Drawing.PointF[] savedSignature;
        private String m_signedTimestamp;
        private String m_signatureData;
        /// <summary>
        /// Stays -1 if the launching intent has no channel extra; it is formatted into every
        /// request this activity sends.
        /// </summary>
        int m_channel = -1;
        private String m_userID;
        private String m_password;
        /// <summary>
        /// True only when the last entry of the most recently loaded day is OffDuty; the sign-off
        /// flow asks for confirmation when it is false.
        /// </summary>
        private bool isLateStateOffDuty = false;
        private Button buttonSignedOff;
        /// <summary>
        /// Set when every entry of the loaded day is signed and signature data has arrived; it
        /// switches the sign-off button between "View" and "Sign Off" and is passed on to
        /// SignOffActivity.
        /// </summary>
        private bool isSigned;
        private bool isAllSigned;
        /// <summary>
        /// Hours per state for the loaded day, in the left axis's label order: 0 On Duty, 1
        /// Driving, 2 Sleeper, 3 Off Duty. The right axis reads it each time labels are drawn, so
        /// new totals show after the plot is invalidated.
        /// </summary>
        private double[] stateHours = new double[4];
        /// <summary>
        /// Dialog that shows a signature on a pad view. It loads points parsed from a "x,y;x,y;..."
        /// argument, or the owning activity's saved points when the argument has none.
        /// </summary>
        public class MyDialogFragment : DialogFragment
        {
            private System.Drawing.PointF[] points;

            /// <summary>
            /// The string goes into the fragment's arguments under "signatureData", so it is still
            /// there when Android recreates the fragment.
            /// </summary>
            public static MyDialogFragment NewInstance(string title)
            {
                var frag = new MyDialogFragment();
                var args = new Bundle();
                args.PutString("signatureData", title);
                frag.Arguments = args;
                return frag;
            }

            /// <summary>
            /// Sizes the dialog in density-independent units. With density 2 the window is
            /// 500*2*1.5 = 1500 px wide and 250*2 = 500 px high. The same 1.5 factor scales the
            /// loaded points.
            /// </summary>
            public override void OnResume()
            {
                base.OnResume();
                Window window = Dialog.Window;
                window.SetLayout((int)(500 * Resources.DisplayMetrics.Density * 1.5), (int)(250 * Resources.DisplayMetrics.Density));
                window.SetGravity(GravityFlags.Center);
            }

            public override Dialog OnCreateDialog(Bundle savedInstanceState)
            {
                var dialog = base.OnCreateDialog(savedInstanceState);
                // A window feature has to be requested before the dialog's content is set, so this
                // is done here, before the view from OnCreateView is attached.
                dialog.Window.RequestFeature(WindowFeatures.NoTitle);
                return dialog;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                var view = inflater.Inflate(Resource.Layout.SignaturePadLayout, container, false);
                var signaturePad = view.FindViewById<SignaturePad.SignaturePadView>(Resource.Id.signaturePad1);
                signaturePad.Caption.Text = "Authorization Signature";
                signaturePad.Caption.SetTypeface(Android.Graphics.Typeface.Serif, Android.Graphics.TypefaceStyle.BoldItalic);
                signaturePad.Caption.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);

                signaturePad.SignaturePrompt.Text = ">>";
                signaturePad.SignaturePrompt.SetTypeface(Android.Graphics.Typeface.SansSerif, Android.Graphics.TypefaceStyle.Normal);
                signaturePad.SignaturePrompt.SetTextSize(Android.Util.ComplexUnitType.Sp, 32);

                signaturePad.BackgroundColor = Android.Graphics.Color.Rgb(255, 255, 200);
                signaturePad.StrokeColor = Android.Graphics.Color.Black;

                // SetAlpha takes 0–255, so 16 leaves the background image faint behind the
                // strokes.
                signaturePad.BackgroundImageView.SetAlpha(16);
                signaturePad.BackgroundImageView.SetAdjustViewBounds(true);
                RelativeLayout.LayoutParams lp = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                lp.AddRule(LayoutRules.CenterInParent);
                lp.SetMargins(20, 20, 20, 20);
                signaturePad.BackgroundImageView.LayoutParameters = lp;

                var caption = signaturePad.Caption;
                caption.SetPadding(caption.PaddingLeft, 1, caption.PaddingRight, 25);

                var signatureData = Arguments.GetString("signatureData");
                // Splitting "10,20;30,40;" gives three items, the last one empty. A null argument
                // becomes one empty item, so the parsing loop stops at once.
                var signatureDataArray = signatureData == null ? new[] { "" } : signatureData.Split(';');
                // One item means no point data. In that case the activity's saved points are used,
                // but only when that array is non-empty.
                if (signatureDataArray.Length == 1 && ((GridActivity)(Activity)).savedSignature != null && ((GridActivity)(Activity)).savedSignature.Length > 0 )
                {
                    points = ((GridActivity)(Activity)).savedSignature;
                }
                else
                {
                    // The last split item is expected to be the empty one after the trailing ';'.
                    // For "10,20;30,40;" this allocates 2 slots.
                    points = new System.Drawing.PointF[signatureDataArray.Length - 1];
                }

                var pointCounter = 0;
                foreach (var pointData in signatureDataArray)
                {
                    // The empty item after the final ';' ends parsing.
                    if (pointData == "")
                    {
                        break;
                    }
                    var myData = pointData.Split(',');
                    // Negative coordinates are clamped to 0, then scaled by density*1.5 to match
                    // the window size. With density 2, "10,-5" becomes (30, 0).
                    System.Drawing.PointF p = new System.Drawing.PointF(((Convert.ToSingle(myData[0])>0) ? Convert.ToSingle(myData[0]):0) * Resources.DisplayMetrics.Density * 1.5f, ((Convert.ToSingle(myData[1]) > 0) ? Convert.ToSingle(myData[1]) : 0) * Resources.DisplayMetrics.Density * 1.5f);
                    points[pointCounter++] = p;
                }

                signaturePad.LoadPoints(points);

                return view;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            
            base.OnCreate(bundle);

            // The action bar feature has to be requested before SetContentView, or the request
            // fails.
            Window.RequestFeature(WindowFeatures.ActionBar);

            SetContentView(Resource.Layout.main);

            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(false);


            // Refresh runs every 2 minutes and the GPS/network icon check every 30 seconds. Both
            // Timers callbacks run on thread-pool threads, not the UI thread. OnPause stops both
            // timers and OnResume starts them again.
            m_refreshTimer = new System.Timers.Timer(120000);
            m_refreshTimer.Elapsed += new ElapsedEventHandler(OnTimeEvent);
            m_refreshTimer.Enabled = true;
            m_connectionTimer = new System.Timers.Timer(30000);
            m_connectionTimer.Elapsed += new ElapsedEventHandler(OnTimeRefreshConnection);
            m_connectionTimer.Enabled = true;

            m_ConnectivityManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            
            // The credentials and channel from the launching intent are XML-escaped into each
            // request and passed on to child activities.
            m_userID = Intent.GetStringExtra("garnebex.userId");
            m_password = Intent.GetStringExtra("garnebex.password");
            m_channel = Intent.GetIntExtra("garnebex.channel", -1);
            
            RadioButton btnOffDuty = FindViewById<RadioButton>(Resource.Id.offDuty);
            RadioButton btnOnDuty = FindViewById<RadioButton>(Resource.Id.onDuty);
            RadioButton btnSleeper = FindViewById<RadioButton>(Resource.Id.sleeper);
            RadioButton btnDriving = FindViewById<RadioButton>(Resource.Id.driving);
            // Off duty, on duty and sleeper go straight to the edit screen. Driving goes through
            // DrivingButtonClick, which first checks that a vehicle is selected.
            btnOffDuty.Click += RadioButtonClick;
            btnOnDuty.Click += RadioButtonClick;
            btnSleeper.Click += RadioButtonClick;
            btnDriving.Click += DrivingButtonClick;

            TextView dateText = FindViewById<TextView>(Resource.Id.tv_Date);
            // Opens a spinner date picker at the displayed date. If the text cannot be parsed, a
            // dialog titled with the attempted and the original text is shown instead.
            dateText.Click += (object sender, EventArgs e) =>
            {
                string dateStr = "..";
                try
                {
                    dateStr = dateText.Text.Replace('-', '/');
                    System.DateTime dt = System.DateTime.ParseExact(dateStr, "yyyy/MM/dd", null);
                    // DatePickerDialog takes a zero-based month, hence Month - 1. The listener
                    // receives the date text view, so it can write the chosen date back.
                    DatePickerDialog dpd = new DatePickerDialog(this, new DatePickSetListener(dateText), dt.Year, dt.Month - 1, dt.Day);
                    dpd.DatePicker.SpinnersShown = true;
                    dpd.DatePicker.CalendarViewShown = false;
                    dpd.DatePicker.DescendantFocusability = DescendantFocusability.BlockDescendants;

                    System.DateTime epoch = new System.DateTime(1970, 1, 01, 0, 0, 0, 0);
                    TimeSpan diffTS;

                    // The picker limits are milliseconds since 1970-01-01. The maximum is the last
                    // millisecond of today, so future days cannot be picked.
                    System.DateTime maxDate = System.DateTime.Today.AddDays(1).AddMilliseconds(-1);
                    diffTS = maxDate - epoch;
                    dpd.DatePicker.MaxDate = ((long)diffTS.TotalMilliseconds);

                    // The minimum is 60 days before the current moment, which also limits the
                    // picker to at most about 60 days back.
                    System.DateTime minDate = System.DateTime.Now.AddDays(-60);
                    diffTS = minDate - epoch;
                    dpd.DatePicker.MinDate = ((long)diffTS.TotalMilliseconds);

                    dpd.Show();
                }
                catch (Exception)
                {
                    new Android.App.AlertDialog.Builder(this).SetTitle(string.Format("F:{0}; O: {1}", dateStr, dateText.Text)).Show();
                }
            };

            dateText.PaintFlags = dateText.PaintFlags | PaintFlags.UnderlineText;
            
            ImageButton btnBack=FindViewById<ImageButton>(Resource.Id.btn_Back);
            btnBack.Click+=(object sender,EventArgs e)=>{
                // Stepping back has no lower limit. Each new text raises TextChanged, which
                // requests that day's log.
                System.DateTime dt=System.DateTime.Parse(dateText.Text);
                dateText.Text=dt.AddDays(-1).ToString("yyyy/MM/dd");
            };
            ImageButton btnForward = FindViewById<ImageButton>(Resource.Id.btn_Forward);
            btnForward.Click += (object sender, EventArgs e) =>
            {
                System.DateTime dt = System.DateTime.Parse(dateText.Text);
                System.DateTime newDate = dt.AddDays(1);
                // Forward stops at today. For example, on a view of yesterday it moves to today,
                // but on today nothing changes.
                if (newDate <= System.DateTime.Today)
                {
                    dateText.Text = newDate.ToString("yyyy/MM/dd");
                }
            };
            // The initial date is today, so forward starts disabled. TextChanged enables it
            // whenever the text differs from today's date string.
            btnForward.Enabled = false;
            

            // Every date change ends up here: the back/forward buttons, the picker, Refresh, the
            // unsigned-dates dialog and OnCreate/OnResume setting the text. Each one stores the
            // date in the application object and requests that day's data.
            dateText.TextChanged += (object sender, Android.Text.TextChangedEventArgs e) =>
            {
                String date = dateText.Text;
                // Compared as "yyyy/MM/dd" strings, so the date text must use that exact format
                // for the forward button to be disabled on today.
                if (date == System.DateTime.Now.ToString("yyyy/MM/dd"))
                {
                    btnForward.Enabled = false;
                }
                else
                {
                    btnForward.Enabled = true;
                }

                ((GarnebexApplication)this.Application).CurrentDate = dateText.Text;

                // Format slots: {0} channel, {1} displayed date, {2} user id, {3} password.
                String strRequestSignLog =
                " <Event Id=\"300\" Tag=\"2\" Channel=\"{0}\"  UserId=\"{2}\" Password=\"{3}\">" +
                "      <Date>{1}</Date>" +
                "      <SignatureType>Driver</SignatureType>" +
                "</Event>";
                // Only the user id and password are XML-escaped. The channel is an int and the
                // date comes from the date text.
                String strCommand = String.Format(strRequestSignLog, m_channel, dateText.Text, SecurityElement.Escape(m_userID), SecurityElement.Escape(m_password));

                // The action is paired with the core processor's package, so the service intent
                // targets that one package. The XML command travels in the "extra" string.
                Intent serviceIntent = new Intent("com.garnebex.logbook.CoreprocessorService");
                serviceIntent.SetPackage(Common.m_pkgCoreProcessor);
                serviceIntent.PutExtra("extra", strCommand);
                StartService(serviceIntent);
            };

            buttonSignedOff = FindViewById<Button>(Resource.Id.Button_signedOff);
            buttonSignedOff.Enabled = true;
            // Sets fromBtnSignOff before sending the 302 request. The unsigned-dates broadcast
            // that follows then opens the sign-off flow instead of only showing a toast.
            buttonSignedOff.Click += (object sender, EventArgs e) =>
            {
                fromBtnSignOff = true;
                String strRequestSignLog =
                "<Event Id=\"302\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\">" +
                "<Date>{1}</Date>" +
                "</Event>";
                String strCommand = String.Format(strRequestSignLog, m_channel, dateText.Text, SecurityElement.Escape(m_userID), SecurityElement.Escape(m_password));
                Intent serviceIntent = new Intent("com.garnebex.logbook.CoreprocessorService");
                serviceIntent.SetPackage(Common.m_pkgCoreProcessor);
                serviceIntent.PutExtra("extra", strCommand);
                StartService(serviceIntent);
            };

            // Shows the cached driving hours available right away, before any new available-hours
            // broadcast arrives.
            if (((GarnebexApplication)this.Application).HoursAvailable != null)
            {
                this.Window.SetTitle("Available Hours Today: " + ((GarnebexApplication)this.Application).HoursAvailable.Summary.Driving.Available);
            }
            // The receiver and filter are built once here. They are registered in OnResume and
            // unregistered in OnPause, so broadcasts are handled only while the activity is in the
            // foreground.
            m_gridReceiver = new GridReceiver();
            m_intentFilter = new IntentFilter();
            m_intentFilter.AddAction("GARNEBEX_GRID_ALLLOG");
            m_intentFilter.AddAction("GARNEBEX_GRID_SIGNATURE");
            m_intentFilter.AddAction("GARNEBEX_GRID_AVAILABLEHOURS");
            m_intentFilter.AddAction("GARNEBEX_UNSIGNEDDATES");
            m_intentFilter.AddAction("GARNEBEX_GRID_INSPECTIONTOKEN");
            m_intentFilter.AddAction("GARNEBEX_LOGIN_DOWNLOADFINISHED");
            m_intentFilter.AddAction("GARNEBEX_TRIPINFO");
            

            PlotView plotView = FindViewById<PlotView>(Resource.Id.plotview);
            PlotModel myModel = new PlotModel();
            myModel.Background = OxyPlot.OxyColors.Black;
            myModel.TextColor = OxyPlot.OxyColors.White;
            myModel.PlotAreaBorderColor = OxyPlot.OxyColors.White;
            // The order matches the step heights used when plotting: On Duty at 0.5, Driving at
            // 1.5, Sleeper at 2.5 and Off Duty at 3.5.
            string[] status = new string[] { "On Duty", "Driving", "Sleeper", "Off Duty" };
            DisplayMetrics dm = Resources.DisplayMetrics;
            // Font size follows the screen width, for example 1920 px / 96 = 20.
            int fontSize = dm.WidthPixels / 96;
            
            // Y runs 0–4, with solid extra gridlines at 1, 2 and 3 marking the four state bands.
            // Only half-step values get a label: for x=2.5, (25 % 10) == 5, so it shows status[2]
            // = "Sleeper".
            LinearAxis leftAxis = new LinearAxis()
                {
                    ExtraGridlines = new double[] {1, 2, 3},
                    ExtraGridlineStyle= OxyPlot.LineStyle.Solid,
                    ExtraGridlineColor=OxyPlot.OxyColors.LightGray,
                    MajorTickSize = 0,
                    Maximum = 4,
                    Minimum = 0,
                    MajorStep = 0.5,
                    MinorStep =0.5,
                    Position = AxisPosition.Left,
                    IsZoomEnabled=false,
                    IsPanEnabled=false,
                    TextColor=OxyColors.White,
                    AxislineColor=OxyColors.White,
                    LabelFormatter=x => ((x*10)%10==5)? status[Convert.ToInt32(x-0.5)]:"",
                    FontSize=fontSize
                };
            myModel.Axes.Add(leftAxis);

            // X is the hour of the day, 0–24, with a major gridline per hour and a dotted minor
            // one per quarter hour.
            LinearAxis bottomAxis = new LinearAxis()
                {
                    MajorGridlineStyle = OxyPlot.LineStyle.Solid,
                    MinorGridlineStyle = OxyPlot.LineStyle.Dot,
                    MajorGridlineColor = OxyPlot.OxyColors.LightGray,
                    MinorGridlineColor = OxyPlot.OxyColors.DimGray,
                    Maximum = 24,
                    Minimum = 0,
                    MajorStep = 1,
                    MinorStep = 0.25,
                    Position = AxisPosition.Bottom,
                    IsZoomEnabled = false,
                    IsPanEnabled = false,
                    FontSize = fontSize,
                    TextColor=OxyColors.White
                };
            myModel.Axes.Add(bottomAxis);

            // Labels the right side from stateHours: at 0 the sum of all four, at 4 the text
            // "Total Hours", and at each half step that band's hours. For example, x=1.5 shows
            // stateHours[1], the driving hours.
            LinearAxis rightAxis = new LinearAxis()
            {
                MajorTickSize = 0,
                Maximum = 4,
                Minimum = 0,
                MajorStep = 0.5,
                MinorStep = 0.5,
                Position = AxisPosition.Right,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                FontSize = fontSize,
                AxislineColor = OxyColors.White,
                TextColor=OxyColors.White,
                LabelFormatter= x => x==0 ?(stateHours[0]+stateHours[1]+stateHours[2]+stateHours[3]).ToString():
                                    x==4? "Total Hours" :
                                    ((x*10)%10==5)? stateHours[Convert.ToInt32(x-0.5)].ToString():""
            };
            myModel.Axes.Add(rightAxis);
            
            plotView.Model = myModel;

            
            // The TextChanged handler is already attached, so setting the text here also sends the
            // first log request. A stored date takes priority, so returning to the activity keeps
            // the day being viewed.
            if (((GarnebexApplication)this.Application).CurrentDate == null)
            {
                dateText.Text = System.DateTime.Now.ToString("yyyy/MM/dd");
                ((GarnebexApplication)this.Application).CurrentDate = dateText.Text;
            }
            else 
            {
                dateText.Text = ((GarnebexApplication)this.Application).CurrentDate;
            }

            // Picks the first enabled provider that meets fine accuracy. An empty provider makes
            // OnResume skip location updates.
            if (m_locationManager == null)
            {

                m_locationManager = (LocationManager)GetSystemService(LocationService);
                Criteria criteriaForLocationService = new Criteria
                {
                    Accuracy = Accuracy.Fine
                };
                // The true argument limits the list to providers that are currently enabled.
                IList<string> acceptableLocationProviders = m_locationManager.GetProviders(criteriaForLocationService, true);

                if (acceptableLocationProviders.Any())
                {
                    m_locationProvider = acceptableLocationProviders.First();
                }
                else
                {
                    m_locationProvider = string.Empty;
                }
            }
            
        }

        private GridReceiver m_gridReceiver;
        private IntentFilter m_intentFilter;
        
        /// <summary>
        /// Both are taken from the last entry of each loaded day. The odometer is passed to the
        /// edit-duty screen.
        /// </summary>
        private string currentState;
        private double m_odometer;
        /// <summary>
        /// The latest fix, if any. Until the first one arrives, state changes are sent without
        /// coordinates.
        /// </summary>
        private Android.Locations.Location _currentLocation;
        private bool isGPSReady = false;

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {

        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        /// <summary>
        /// Only the most recent location is kept, and RadioButtonClick reads it.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
        {

            if (!isGPSReady)
            {
                isGPSReady = true;
            }

            _currentLocation = location;
            
        }

        /// <summary>
        /// Lets the confirm callback in OnBackPressed run the default back handling, which finishes
        /// the activity. The override itself only shows the dialog.
        /// </summary>
        void CallBaseBackPressed()
        {
            base.OnBackPressed();
        }

        /// <summary>
        /// The button's own text is passed as the requested state, together with the odometer from
        /// the last loaded entry.
        /// </summary>
        void RadioButtonClick(object sender, EventArgs e)
        {

            RadioButton btn = (RadioButton)sender;
            Intent intent = new Intent(this, typeof(EditDutyActivity));
            intent.PutExtra("garnebex.currentState", btn.Text);
            intent.PutExtra("garnebex.currentOdometer", m_odometer);
            // The hasGPSLocation flag and the coordinates are added only when a fix exists, so the
            // receiving screen can tell "no fix" apart from a zero coordinate.
            if (_currentLocation != null)
            {
                intent.PutExtra("garnebex.hasGPSLocation", true);
                intent.PutExtra("garnebex.currentLat", _currentLocation.Latitude);
                intent.PutExtra("garnebex.currentLong", _currentLocation.Longitude);
            }
            StartActivity(intent);
        }

        /// <summary>
        /// Reset to false in OnResume, so only a press of the sign-off button since the last resume
        /// turns the unsigned-dates reply into the sign-off flow.
        /// </summary>
        bool fromBtnSignOff = false;
        /// <summary>
        /// Set only by the trip-info broadcast, when the last job has equipment. Driving and the
        /// DVIR menu item both depend on it.
        /// </summary>
        bool hasEquip = false;
        
        void DrivingButtonClick(object sender, EventArgs e)
        {
            if (hasEquip)
            {
                RadioButtonClick(sender, e);
            }
            else
            {
                // Without equipment, OK opens the trip-info editor to choose a vehicle.
                AlertDialog alertDialog = new AlertDialog.Builder(this)
                    .SetTitle("Warning")
                    .SetMessage("No vehicle selected. Are you going to select vehicles?")
                    .SetPositiveButton(Android.Resource.String.Ok, (o, click_event) =>
                        {
                            Intent tripInfoIntent = new Intent(this, typeof(EditTripInfoActivity));
                            StartActivity(tripInfoIntent);
                        })
                    .SetNegativeButton(Android.Resource.String.Cancel, (o, click_event) =>
                    {
                        // The driving radio button is already checked at this point. Refresh
                        // reloads the day, and the all-log reply checks the radio button of the
                        // logged state again.
                        Refresh();
                    })
                    .Create();

                alertDialog.Show();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    {
                        Intent intent = new Intent(this, typeof(HoursAvailableActivity));
                        StartActivity(intent);
                        return true;
                    }
                case Resource.Id.action_logbook_recap:
                    {
                        Intent intent = new Intent(this, typeof(RecapActivity));
                        StartActivity(intent);
                        return true;
                    }
                case Resource.Id.action_logbook_userInfo:
                    {
                        Intent intent = new Intent(this, typeof(UserInfoActivity));
                        // The user-info, remark and token screens each receive the credentials,
                        // the channel and the displayed date, so they can send their own requests
                        // for that day.
                        intent.PutExtra("garnebex.userId", m_userID);
                        intent.PutExtra("garnebex.password", m_password);
                        intent.PutExtra("garnebex.channel", m_channel);
                        intent.PutExtra("garnebex.date", FindViewById<TextView>(Resource.Id.tv_Date).Text);
                        StartActivity(intent);
                        return true;

                    }
                case Resource.Id.action_logbook_remark:
                    {
                        Intent intent = new Intent(this, typeof(NoteActivity));
                        intent.PutExtra("garnebex.userId", m_userID);
                        intent.PutExtra("garnebex.password", m_password);
                        intent.PutExtra("garnebex.channel", m_channel);
                        intent.PutExtra("garnebex.date", FindViewById<TextView>(Resource.Id.tv_Date).Text);
                        StartActivity(intent);
                        return true;

                    }
                case Resource.Id.action_logbook_DVIR:
                    {
                        // Same vehicle check and dialog as DrivingButtonClick, applied to the
                        // vehicle inspection list.
                        if (hasEquip)
                        {
                            Intent intent = new Intent(this, typeof(DVIRListActivity));
                            StartActivity(intent);
                        }
                        else
                        {
                            AlertDialog alertDialog = new AlertDialog.Builder(this)
                                .SetTitle("Warning")
                                .SetMessage("No vehicle selected. Are you going to select vehicles?")
                                .SetPositiveButton(Android.Resource.String.Ok, (o, click_event) =>
                                    {
                                        Intent tripInfoIntent = new Intent(this, typeof(EditTripInfoActivity));
                                        StartActivity(tripInfoIntent);
                                    })
                                .SetNegativeButton(Android.Resource.String.Cancel, (o, click_event) =>
                                {
                                    Refresh();
                                })
                                .Create();

                            alertDialog.Show();
                        }
                        return true;

                    }
                case Resource.Id.action_logbook_inspectionToken:
                    {
                        Intent intent = new Intent(this, typeof(TokenActivity));
                        intent.PutExtra("garnebex.userId", m_userID);
                        intent.PutExtra("garnebex.password", m_password);
                        intent.PutExtra("garnebex.channel", m_channel);
                        intent.PutExtra("garnebex.date", FindViewById<TextView>(Resource.Id.tv_Date).Text);
                        StartActivity(intent);
                        return true;

                    }
                case Resource.Id.action_context_campaign_signin:
                    {
                        // The credentials are read again from the launching intent rather than
                        // taken from the fields.
                        m_userID = Intent.GetStringExtra("garnebex.userId");
                        m_password = Intent.GetStringExtra("garnebex.password");
                        int refId = 1;
                        // For user "ab" and password "cd" the text is "ab|1|cd". Its ASCII bytes
                        // are Base64-encoded into the credential query value, and the page is
                        // opened in a browser view.
                        string clearText = m_userID + "|" + refId.ToString() + "|" + m_password;
                        byte [] encodeData = System.Text.Encoding.ASCII.GetBytes(clearText);
                        string encodeText = Convert.ToBase64String(encodeData);
                        string signInURL = "https://www.driverportal.example/Account/LogOnDirect?credential=" + encodeText;
                        Intent custIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(signInURL));
                        StartActivity(custIntent);
                        return true;

                    }
                case Resource.Id.action_logbook_about:
                    {
                        Intent intent = new Intent(this, typeof(AboutActivity));
                        StartActivity(intent);
                        return true; 

                    }
                default:
                    {
                        return base.OnOptionsItemSelected(item);
                    }
            }
        }

        public override void OnBackPressed()
        {
            String warningText;
            // The warning depends on today's latest logged state. That state is set only when a
            // loaded day is today.
            if (((GarnebexApplication)this.Application).TodayLatestLog.UserState.Value == "OffDuty")
            {
                warningText = "Are you sure to quit this application?";
            }
            else
            {
                warningText = "Current status is not Off Duty.\nAre you sure to quit this application?";
            }
            AlertDialog alertDialog = new AlertDialog.Builder(this)
                    .SetTitle("Warning")
                    .SetMessage(warningText)
                    .SetPositiveButton(Android.Resource.String.Ok, (o, e) =>
                        {
                            // Stops both timers first, so no Refresh can run while the application
                            // state is being cleared.
                            m_refreshTimer.Stop();
                            m_connectionTimer.Stop();

                            ((GarnebexApplication)this.Application).CurrentDate = null;
                            // Clearing CurrentDate just before this makes the next OnCreate start
                            // on today's date.
                            m_locationManager.RemoveUpdates(this);
                            ((GarnebexApplication)this.Application).Clear();

                            // Sends the 201 request with the channel and the escaped credentials
                            // before the activity closes.
                            String strRequestClone =
                                 "<Event Id=\"201\" Tag=\"2\" Channel=\"{0}\" UserId=\"{1}\" Password=\"{2}\"/>";
                             String strCommand = String.Format(strRequestClone, m_channel, SecurityElement.Escape(m_userID), SecurityElement.Escape(m_password));

                             Intent serviceIntent = new Intent("com.garnebex.logbook.CoreprocessorService");
                             serviceIntent.SetPackage(Common.m_pkgCoreProcessor);
                             serviceIntent.PutExtra("extra", strCommand);
                             StartService(serviceIntent);
                             CallBaseBackPressed();
                    })
                    .SetNegativeButton(Android.Resource.String.Cancel, (o, e) =>
                    {
                    })
                    .Create();

            alertDialog.Show();     
        }

        /// <summary>
        /// Runs on a timer thread. Refresh sends its UI changes to the UI thread.
        /// </summary>
        void OnTimeEvent(object source, ElapsedEventArgs e)
        {
            Refresh();
        }

        void OnTimeRefreshConnection(object source, ElapsedEventArgs e)
        {
            RefreshConnectionStatus();
        }

        private string m_locationProvider;
        private LocationManager m_locationManager;
        private ConnectivityManager m_ConnectivityManager;
        private System.Timers.Timer m_refreshTimer;
        private System.Timers.Timer m_connectionTimer;

        /// <summary>
        /// The GPS icon shows whether the GPS provider is enabled, not whether a fix exists. The
        /// data icon shows whether the active network is connected. Both icon updates go through
        /// RunOnUiThread because timer threads call this method.
        /// </summary>
        private void RefreshConnectionStatus()
        {
            if (m_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                RunOnUiThread(() =>
                    {
                        FindViewById<ImageView>(Resource.Id.iv_gpsflag).SetImageResource(Resource.Drawable.satellite_active);
                    });
            }
            else
            {
                RunOnUiThread(() =>
                {
                    FindViewById<ImageView>(Resource.Id.iv_gpsflag).SetImageResource(Resource.Drawable.satellite_error);
                });
            }
            NetworkInfo activeNet = m_ConnectivityManager.ActiveNetworkInfo;
            if (activeNet != null && activeNet.IsConnected)
            {
                RunOnUiThread(() =>
                {
                    FindViewById<ImageView>(Resource.Id.iv_dataflag).SetImageResource(Resource.Drawable.network3g);
                });
            }
            else
            {
                RunOnUiThread(() =>
                {
                    FindViewById<ImageView>(Resource.Id.iv_dataflag).SetImageResource(Resource.Drawable.network3goff);
                });
            }
        }

        /// <summary>
        /// Re-requests the displayed day by changing the date text. When forward is disabled the
        /// view is on today, so the text is set to the current date. This also moves the view to
        /// the new day once midnight passes.
        /// </summary>
        public void Refresh()
        {
            TextView dateText = FindViewById<TextView>(Resource.Id.tv_Date);

            ImageButton btnForward = FindViewById<ImageButton>(Resource.Id.btn_Forward);
            // This is read on the calling thread, before the UI work is posted.
            if (btnForward.Enabled)
            {
                RunOnUiThread(() =>
                {
                    // Assigning the same text still raises TextChanged, which sends the day's
                    // request again.
                    dateText.Text = dateText.Text;
                });
            }
            else
            {
                RunOnUiThread(() =>
                {
                    dateText.Text = System.DateTime.Now.ToString("yyyy/MM/dd");
                });
            }
            
            RefreshConnectionStatus();
        }

        /// <summary>
        /// Handles all replies from the core processor. Each branch casts the context to
        /// GridActivity. That works because the activity registers this receiver itself, so the
        /// activity is the context passed to OnReceive.
        /// </summary>
        private class GridReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                if (intent.Action == "GARNEBEX_GRID_INSPECTIONTOKEN")
                {
                    String actualListString = intent.GetStringExtra("garnebex.grid_token");
                    XmlSerializer serializer = new XmlSerializer(typeof(InspectionTokenEvent));
                    InspectionTokenEvent tokenEvent = (InspectionTokenEvent)serializer.Deserialize(new System.IO.StringReader(actualListString));
                    // Only an ACK fills the token view. It shows the token at 60 dip, with its
                    // expiry and a subtitle.
                    if (tokenEvent.Response == "ACK")
                    {
                        TextView TV_Token = ((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_Token);
                        TV_Token.SetTextSize(ComplexUnitType.Dip, 60);
                        TV_Token.Text = tokenEvent.Token.Value;
                        TextView TV_Title = ((GridActivity)context).FindViewById<TextView>(Resource.Id.TextView3);
                        TV_Title.Visibility = ViewStates.Visible;
                        TV_Title.Text = "Expired on " + tokenEvent.Token.Expiry;
                        TextView TV_SubTitle = ((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_token_inspection);
                        TV_SubTitle.Visibility = ViewStates.Visible;
                    }
                }
                else if (intent.Action == "GARNEBEX_LOGIN_DOWNLOADFINISHED")
                {
                    ((GridActivity)context).Refresh();
                    // After a download finishes, the displayed day is reloaded and a 302 request
                    // is sent. fromBtnSignOff is not set here, so the reply only shows a toast
                    // with the number of unsigned logs.
                    String strRequestSignLog =
                    "<Event Id=\"302\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\">" +
                    "<Date>{1}</Date>" +
                    "</Event>";
                    String strCommand = String.Format(strRequestSignLog, ((GridActivity)context).m_channel, ((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_Date).Text, SecurityElement.Escape(((GridActivity)context).m_userID), SecurityElement.Escape(((GridActivity)context).m_password));
                    Intent serviceIntent = new Intent("com.garnebex.logbook.CoreprocessorService");
                    serviceIntent.SetPackage(Common.m_pkgCoreProcessor);
                    serviceIntent.PutExtra("extra", strCommand);
                    ((GridActivity)context).StartService(serviceIntent);
                }
                else if (intent.Action == "GARNEBEX_UNSIGNEDDATES")
                {
                    String actualListString = intent.GetStringExtra("garnebex.unsigneddates");
                    XmlSerializer serializer = new XmlSerializer(typeof(UnsignedDatesEvent));
                    UnsignedDatesEvent unsignedDateEvent = (UnsignedDatesEvent)serializer.Deserialize(new System.IO.StringReader(actualListString));
                    // The sign-off flow runs only when the sign-off button caused this reply.
                    if (((GridActivity)context).fromBtnSignOff)
                    {
                        ((GridActivity)context).isAllSigned = false;
                        // With two or more unsigned dates, the dialog points to the first one in
                        // the list instead of opening sign-off.
                        if (unsignedDateEvent.Dates != null && unsignedDateEvent.Dates.Length > 1)
                        {
                            var fragmentTransaction = ((GridActivity)context).FragmentManager.BeginTransaction();
                            // The dialog gets the first returned date. Confirming it moves the
                            // view to that date.
                            var dialogFragment = UnsignedDialogFragment.NewInstance(unsignedDateEvent.Dates[0].Date);
                            dialogFragment.Show(fragmentTransaction, "dialog");
                        }
                        else if (!((GridActivity)context).isLateStateOffDuty && !((GridActivity)context).isSigned)
                        {
                            // With fewer than two unsigned dates, the last state not OffDuty and
                            // the day not yet signed, sign-off opens only after confirmation.
                            AlertDialog lateStateAlertDialog = new AlertDialog.Builder(context)
                                .SetTitle("Warning")
                                .SetMessage("The last state of this day is not Off Duty. Continue to Sign Off?")
                                .SetPositiveButton(Android.Resource.String.Ok, (o, e) =>
                                    {
                                        Intent signOffIntent = new Intent(context, typeof(SignOffActivity));
                                        signOffIntent.PutExtra("garnebex.date", ((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_Date).Text);
                                        signOffIntent.PutExtra("garnebex.is_signed", ((GridActivity)context).isSigned);
                                        context.StartActivity(signOffIntent);
                                    })
                                .SetNegativeButton(Android.Resource.String.Cancel, (o, e) =>
                                {
                                 })
                                .Create();
                                lateStateAlertDialog.Show();
                        }
                        else
                        {
                            // If the last state is OffDuty or the day is already signed, sign-off
                            // opens directly. Signed days arrive here with isSigned true, matching
                            // the button's "View" label.
                            Intent signOffIntent = new Intent(context, typeof(SignOffActivity));
                            signOffIntent.PutExtra("garnebex.date", ((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_Date).Text);
                            signOffIntent.PutExtra("garnebex.is_signed", ((GridActivity)context).isSigned);
                            context.StartActivity(signOffIntent);
                        }
                    }
                    else
                    {
                        // An empty or missing date list shows nothing.
                        if (unsignedDateEvent.Dates != null && unsignedDateEvent.Dates.Length > 0)
                        {
                            Toast toast = Toast.MakeText(context, string.Format("You have {0} unsigned logs", unsignedDateEvent.Dates.Length), ToastLength.Long);
                            toast.Show();
                        }
                    }
                }
                else if (intent.Action == "GARNEBEX_GRID_SIGNATURE")
                {
                    String actualListString = intent.GetStringExtra("garnebex.grid_signature");
                    XmlSerializer serializer = new XmlSerializer(typeof(SignatureDataEvent));
                    SignatureDataEvent signatureDataEvent = (SignatureDataEvent)serializer.Deserialize(new System.IO.StringReader(actualListString));
                    // On ACK the signing time and data are stored. isSigned is derived from them
                    // in the all-log handler, which the next log reply runs.
                    if (signatureDataEvent.Response == "ACK")
                    {
                        ((GridActivity)context).m_signedTimestamp = signatureDataEvent.SignatureData.SigningTime;
                        ((GridActivity)context).m_signatureData = signatureDataEvent.SignatureData.Value;

                        ((GarnebexApplication)((GridActivity)context).Application).SignatureData = signatureDataEvent.SignatureData.Value;

                        // Two follow-up requests are sent for the displayed date, 204 and then
                        // 600, in the same format as the other requests.
                        String strRequestSignLog =
                        "<Event Id=\"204\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\">" +
                        " <LogDate>{1}</LogDate></Event>";
                        String strCommand = String.Format(strRequestSignLog, ((GridActivity)context).m_channel, ((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_Date).Text, SecurityElement.Escape(((GridActivity)context).m_userID), SecurityElement.Escape(((GridActivity)context).m_password));

                        Intent serviceIntent = new Intent("com.garnebex.logbook.CoreprocessorService");
                        serviceIntent.SetPackage(Common.m_pkgCoreProcessor);
                        serviceIntent.PutExtra("extra", strCommand);
                        ((GridActivity)context).StartService(serviceIntent);

                        String strRequestServiceHours =
                        "<Event Id=\"600\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\">" +
                        " <LogDate>{1}</LogDate></Event>";
                        String strServiceHourCommand = String.Format(strRequestServiceHours, ((GridActivity)context).m_channel, ((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_Date).Text, SecurityElement.Escape(((GridActivity)context).m_userID), SecurityElement.Escape(((GridActivity)context).m_password));

                        Intent serviceHourIntent = new Intent("com.garnebex.logbook.CoreprocessorService");
                        serviceHourIntent.SetPackage(Common.m_pkgCoreProcessor);
                        serviceHourIntent.PutExtra("extra", strServiceHourCommand);
                        ((GridActivity)context).StartService(serviceHourIntent);
                    }
                    else
                    {
                        // Any response other than ACK puts an error message in the signed-time
                        // view.
                        TextView signedTimeView = ((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_SignedTime);
                        signedTimeView.Text = "Errors in this signature";
                    }
                }
                else if (intent.Action == "GARNEBEX_GRID_AVAILABLEHOURS")
                {
                    String actualListString = intent.GetStringExtra("garnebex.hoursAvailableEvent");
                    XmlSerializer serializer = new XmlSerializer(typeof(HoursAvailableEvent));
                    HoursAvailableEvent hoursAvailableEvent = (HoursAvailableEvent)serializer.Deserialize(new System.IO.StringReader(actualListString));
                    // Replies for any other user id are ignored, so the cached hours and the title
                    // always belong to the signed-in user.
                    if (hoursAvailableEvent.UserId == ((GridActivity)context).m_userID)
                    {
                        ((GarnebexApplication)((GridActivity)context).Application).HoursAvailable = hoursAvailableEvent;
                        ((GridActivity)context).Window.SetTitle("Available Hours Today: " + hoursAvailableEvent.Summary.Driving.Available);
                    }
                }
                else if (intent.Action == "GARNEBEX_TRIPINFO")
                {
                    ((GridActivity)context).hasEquip = false;
                    // hasEquip was just reset, so a failed or empty reply leaves no vehicle
                    // selected.
                    String actualListString = intent.GetStringExtra("garnebex.tripinfo");
                    XmlSerializer serializer = new XmlSerializer(typeof(TripEvent));
                    TripEvent tripEvent = (TripEvent)serializer.Deserialize(new System.IO.StringReader(actualListString));
                    if (tripEvent.Response == "ACK" && tripEvent.Jobs != null && tripEvent.Jobs.Length > 0)
                    {
                        int jobLength = tripEvent.Jobs.Length;
                        // Only the last job's equipment list decides whether a vehicle is
                        // selected.
                        if (tripEvent.Jobs[jobLength - 1].EquipmentList.Equipment != null 
                            && tripEvent.Jobs[jobLength - 1].EquipmentList.Equipment.Length > 0)
                        {
                            ((GridActivity)context).hasEquip = true;
                        }
                    }
                }
                else if (intent.Action == "GARNEBEX_GRID_ALLLOG")
                {
                    // Rebuilds the chart, the state radio buttons, the sign-off state and the
                    // per-state hours from the day's entries.
                    String actualListString = intent.GetStringExtra("garnebex.grid_alllogs");
                    XmlSerializer serializer = new XmlSerializer(typeof(LogEvent));
                    LogEvent logEvent=(LogEvent)serializer.Deserialize(new System.IO.StringReader(actualListString));

                    PlotView plotView = ((GridActivity)context).FindViewById<PlotView>(Resource.Id.plotview);
                    if(plotView!=null){
                        // The old series is removed first, so each reply replaces the chart
                        // instead of adding to it.
                        plotView.Model.Series.Clear();
                        // Each segment is followed by an Undefined point, which breaks the line.
                        // The broken-line colour then draws the gap from one segment's end to the
                        // next one's start, which gives the vertical steps.
                        LineSeries ls=new LineSeries(){BrokenLineColor=OxyColors.LightGreen,BrokenLineThickness=2};
                        List<Tuple<double,double>> list=new List<Tuple<double,double>>();
                        // Holds the current state's height between loop passes, so the closing
                        // point after the loop keeps the last entry's height.
                        double hei = 0;
                        if (logEvent.LogEntries != null)
                        {
                            DateTime dt=DateTime.Today;
                            int length = logEvent.LogEntries.Length;
                            ((GarnebexApplication)((GridActivity)context).Application).CurrentLog = logEvent.LogEntries[length-1];
                            // The last entry becomes CurrentLog for the day shown. TodayLatestLog
                            // changes only when that day is today, which OnBackPressed relies on.
                            if(DateTime.Parse(((GarnebexApplication)((GridActivity)context).Application).CurrentDate)==DateTime.Today)
                            {
                                ((GarnebexApplication)((GridActivity)context).Application).TodayLatestLog=logEvent.LogEntries[length-1];
                            }
                            ((GridActivity)context).currentState = ((GarnebexApplication)((GridActivity)context).Application).CurrentLog.UserState.Value;
                            ((GridActivity)context).m_odometer = ((GarnebexApplication)((GridActivity)context).Application).CurrentLog.Odometer.Value;
                            // Checks the radio button that matches the last logged state. Any
                            // other state value leaves the group unchanged.
                            RadioGroup radioGroup = ((GridActivity)context).FindViewById<RadioGroup>(Resource.Id.dutyType);
                            if (((GridActivity)context).currentState == "OffDuty")
                            {
                                radioGroup.Check(Resource.Id.offDuty);
                            }
                            else if (((GridActivity)context).currentState == "OnDuty")
                            {
                                radioGroup.Check(Resource.Id.onDuty);
                            }
                            else if (((GridActivity)context).currentState == "Driving")
                            {
                                radioGroup.Check(Resource.Id.driving);
                            }
                            else if (((GridActivity)context).currentState == "Sleeping")
                            {
                                radioGroup.Check(Resource.Id.sleeper);
                            }

                            ((GridActivity)context).isLateStateOffDuty = false;
                            // Stays true unless an entry's Signed text is exactly "False".
                            bool signedAll = true;
                            foreach (LogEntry le in logEvent.LogEntries)
                            {
                                // After the loop, dt holds the last entry's time, which is later
                                // used to tell whether the day is today.
                                dt = DateTime.Parse(le.Time);
                                // A fractional hour for the x axis: 13:45 gives 13 + 45/60 =
                                // 13.75.
                                double x = dt.Hour + (dt.Minute / 60.0);
                                // The heights are the centres of the four bands, which match the
                                // left-axis labels and the stateHours indexes.
                                if (le.UserState.Value == "OffDuty")
                                {
                                    hei = 3.5;
                                }
                                else if (le.UserState.Value == "Sleeping")
                                {
                                    hei = 2.5;
                                }
                                else if (le.UserState.Value == "Driving")
                                {
                                    hei = 1.5;
                                }
                                else if (le.UserState.Value == "OnDuty")
                                {
                                    hei = 0.5;
                                }
                                Tuple<double, double> t = new Tuple<double, double>(x, hei);
                                list.Add(t);
                                if (le.Signed == "False")
                                {
                                    signedAll = false;
                                }
                            }
                            ((GridActivity)context).isAllSigned = false;
                            // isAllSigned was just cleared; the block below sets it again only for
                            // a fully signed today.
                            TextView signedTimestampView = ((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_SignedTime);

                            // A day counts as signed only when every entry is signed and signature
                            // data has arrived from the signature broadcast.
                            if (signedAll && ((GridActivity)context).m_signatureData!=null)
                            {
                                signedTimestampView.Text = "Signed at " + ((GridActivity)context).m_signedTimestamp;
                                ((GridActivity)context).buttonSignedOff.Text = "View";
                                ((GridActivity)context).isSigned = true;
                                // isAllSigned is set only when the signed day's last entry falls
                                // on today.
                                if (dt.ToString("yyyy/MM/dd") == DateTime.Today.ToString("yyyy/MM/dd"))
                                {
                                    ((GridActivity)context).isAllSigned = true;
                                }
                            }
                            else if (((GridActivity)context).isSigned)
                            {
                                ((GridActivity)context).buttonSignedOff.Text = "Sign Off";
                                ((GridActivity)context).isSigned = false;
                                signedTimestampView.Text = "";
                            }
                            // Feeds the sign-off check: a false value makes the sign-off flow ask
                            // for confirmation.
                            if (logEvent.LogEntries.Last().UserState.Value == "OffDuty")
                            {
                                ((GridActivity)context).isLateStateOffDuty = true;
                            }
                            // A past day's last state runs until 24:00. On today it ends at the
                            // current time, rounded to the nearest quarter hour.
                            double last = 24;
                            if (dt.ToShortDateString() == System.DateTime.Now.ToShortDateString())
                            {
                                DateTime n=System.DateTime.Now;
                                // 14:38 gives 38/15 ≈ 2.53, which rounds to 3, so 14 + 0.75 =
                                // 14.75.
                                last = n.Hour + (Math.Round((System.DateTime.Now.Minute / 15.0), 0)*0.25);
                            }
                            // Closes the final segment at the last entry's height.
                            Tuple<double,double> last_t=new Tuple<double,double>(last,hei);
                            list.Add(last_t);
                            ((GridActivity)context).stateHours[0] = 0;
                            ((GridActivity)context).stateHours[1] = 0;
                            ((GridActivity)context).stateHours[2] = 0;
                            ((GridActivity)context).stateHours[3] = 0;
                            // Each pair of consecutive points makes a flat segment at the first
                            // point's height, and its length is added to that band's hours. With
                            // OffDuty at 0:00 and Driving at 6:30 on a past day, stateHours[3] +=
                            // 6.5 and stateHours[1] += 17.5.
                            for (int i = 0; i < list.Count - 1; i++)
                            {
                                ls.Points.Add(new OxyPlot.DataPoint(list[i].Item1, list[i].Item2));
                                ls.Points.Add(new OxyPlot.DataPoint(list[i + 1].Item1, list[i].Item2));
                                ls.Points.Add(OxyPlot.DataPoint.Undefined);
                                ((GridActivity)context).stateHours[Convert.ToInt32(list[i].Item2 - 0.5)] += list[i + 1].Item1 - list[i].Item1;
                            }
                            // Adding the series and invalidating the plot with data updated
                            // redraws both the steps and the right-axis totals.
                            ls.Color = OxyColors.LightGreen;
                            plotView.Model.Series.Add(ls);
                            plotView.InvalidatePlot(true);
                        }
                        else
                        {
                            // A past day with no entries moves forward one day. That raises
                            // another request, so empty past days are skipped until a day with
                            // entries or today is reached.
                            if (DateTime.Parse(((GridActivity)context).FindViewById<TextView>(Resource.Id.tv_Date).Text) < DateTime.Today)
                            {
                                ImageButton btnForward = ((GridActivity)context).FindViewById<ImageButton>(Resource.Id.btn_Forward);
                                btnForward.PerformClick();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dialog naming the earliest unsigned date. The date is kept in the fragment arguments, so
        /// it survives recreation.
        /// </summary>
        public class UnsignedDialogFragment : DialogFragment
        {
            public static UnsignedDialogFragment NewInstance(string date)
            {
                var frag = new UnsignedDialogFragment();
                var args = new Bundle();
                args.PutString("Date", date);
                frag.Arguments = args;
                return frag;
            }

            /// <summary>
            /// OK moves the view to that date by setting the date text, which requests its log
            /// through TextChanged. A centred toast confirms the move.
            /// </summary>
            public override Dialog OnCreateDialog(Bundle savedInstanceState)
            {
                var date = Arguments.GetString("Date");
                string message = string.Format("You must sign all the logs since {0}. Check the log of {0}?", date);
                return new AlertDialog.Builder(this.Activity)
                    .SetTitle("Warning")
                    .SetMessage(message)
                    .SetPositiveButton(Android.Resource.String.Ok, (o, e) =>
                    {
                        TextView tvDate = ((GridActivity)Activity).FindViewById<TextView>(Resource.Id.tv_Date);
                        tvDate.Text = date;
                        Toast toast = Toast.MakeText(Activity, String.Format("Move to the logsheet of {0}", date), ToastLength.Short);
                        toast.SetGravity(GravityFlags.Center, 0, 0);
                        toast.Show();
                    })
                    .SetNegativeButton(Android.Resource.String.Cancel, (o, e) =>
                    {
                        // Cancel only closes the dialog; the displayed date stays the same.
                        this.Dismiss();
                    })
                    .Create();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// Undoes each step of OnResume, so no broadcasts, location updates or timer refreshes
        /// reach the activity while it is paused.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            UnregisterReceiver(m_gridReceiver);
            m_locationManager.RemoveUpdates(this);
            m_refreshTimer.Stop();
            m_connectionTimer.Stop();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Not exported, so the receiver gets broadcasts from the app itself and not from other
            // apps.
            RegisterReceiver(m_gridReceiver, m_intentFilter, ReceiverFlags.NotExported);
            // Location updates are requested only when OnCreate found a provider, with no minimum
            // time or distance between updates.
            if (!string.IsNullOrEmpty(m_locationProvider))
                m_locationManager.RequestLocationUpdates(m_locationProvider, 0, 0, this);
            m_refreshTimer.Start();
            m_connectionTimer.Start();
            // Any sign-off press from before the pause no longer counts.
            fromBtnSignOff = false;
            TextView switchLogDate = FindViewById<TextView>(Resource.Id.tv_Date);
            // Restores the date stored in the application object. The assignment raises
            // TextChanged, so the day is requested again on each resume.
            switchLogDate.Text = ((GarnebexApplication)this.Application).CurrentDate;
            // A one-shot flag set in the application object moves the view forward one day, and is
            // then cleared so the move happens only once.
            if (((GarnebexApplication)this.Application).MoveToNextLog)
            {
                ImageButton btnForward = FindViewById<ImageButton>(Resource.Id.btn_Forward);
                btnForward.PerformClick();
                ((GarnebexApplication)this.Application).MoveToNextLog = false;
            }
            RefreshConnectionStatus();
        }
    }
}
