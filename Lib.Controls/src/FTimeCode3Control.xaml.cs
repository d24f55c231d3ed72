using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Lib.Base;
using Lib.Common.Time;

namespace Lib.Controls
{
    /// <summary>
    /// FTimeCode3Control.xaml에 대한 상호 작용 논리
    /// </summary>
    [SuppressMessage( "ReSharper", "RedundantArgumentDefaultValue" )]
    public partial class FTimeCode3Control : TimeCodeControl
    {
        #region A-1. TimeCode - TimeCode - TimeCode - TimeCode ( 1번째 _ 앞 2자리 )

        #region 프로퍼티

        /// <summary>
        ///     <see cref="TimeCodeNumRange1" />의 종속성 속성입니다.
        /// </summary>
        public static readonly DependencyProperty TimeCodeNumRange1Property =
                DependencyProperty.Register( "TimeCodeNumRange1" , typeof( string ) , typeof( FTimeCode3Control ) ,
                                             new PropertyMetadata( "0-23" , OnTimeCodeNumRange1Callback ) );

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode
        ///     앞 2자리 속성 - Hour ( 0 ~ 23시 표시 )
        ///     숫자 제한된 범위 값이 설정된다.
        /// </summary>
        public string TimeCodeNumRange1
        {
            get => (string) GetValue( TimeCodeNumRange1Property );
            set => SetValue( TimeCodeNumRange1Property , value );
        }

        #endregion

        #region 속성값 변경시 호출되는 메서드

        /// <summary>
        ///     숫자의 제한 범위가 변경될 때 호출된다.
        ///     TimeCodeTextBox에 설정한 숫자 범위로 변경한다.
        /// </summary>
        private void OnTimeCodeNumRange1Callback ( object newValue )
        {
            // WPF does not call the change callback for a default value, so the constructor
            // applies the defaults "0-23"/"0-59" itself.
            TimeCodeExtensions.SetNumRanage( timeCodeTextBox1 , newValue.ToString() );
        }

        /// <summary>
        ///     숫자의 제한 범위가 변경될 때 호출된다.
        ///     TimeCodeTextBox에 설정한 숫자 범위로 변경한다.
        /// </summary>
        private static void OnTimeCodeNumRange1Callback ( DependencyObject d , DependencyPropertyChangedEventArgs e )
        {
            ( (FTimeCode3Control) d ).OnTimeCodeNumRange1Callback( e.NewValue );
        }

        #endregion

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        #region A-2. TimeCode - TimeCode - TimeCode - TimeCode ( 2번째 _ 끝 2자리 )

        #region 프로퍼티

        /// <summary>
        ///     <see cref="TimeCodeNumRange2" />의 종속성 속성입니다.
        /// </summary>
        public static readonly DependencyProperty TimeCodeNumRange2Property =
                DependencyProperty.Register( "TimeCodeNumRange2" , typeof( string ) , typeof( FTimeCode3Control ) ,
                                             new PropertyMetadata( "0-59" , OnTimeCodeNumRange2Callback ) );

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode
        ///     끝 2자리 속성 - Minute ( 0 ~ 59분 표시 )
        ///     숫자 제한된 범위 값이 설정된다.
        /// </summary>
        public string TimeCodeNumRange2
        {
            get => (string) GetValue( TimeCodeNumRange2Property );
            set => SetValue( TimeCodeNumRange2Property , value );
        }

        #endregion

        #region 속성값 변경시 호출되는 메서드

        /// <summary>
        ///     숫자의 제한 범위가 변경될 때 호출된다.
        ///     TimeCodeTextBox에 설정한 숫자 범위로 변경한다.
        /// </summary>
        private void OnTimeCodeNumRange2Callback ( object newValue )
        {
            TimeCodeExtensions.SetNumRanage( timeCodeTextBox2 , newValue.ToString() );
        }

        /// <summary>
        ///     숫자의 제한 범위가 변경될 때 호출된다.
        ///     TimeCodeTextBox에 설정한 숫자 범위로 변경한다.
        /// </summary>
        private static void OnTimeCodeNumRange2Callback ( DependencyObject d , DependencyPropertyChangedEventArgs e )
        {
            ( (FTimeCode3Control) d ).OnTimeCodeNumRange2Callback( e.NewValue );
        }

        #endregion

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        #region A-3. TimeCode - TimeCode - TimeCode - TimeCode ( 3번째 _ 끝 2자리 )

        #region 프로퍼티

        /// <summary>
        ///     <see cref="TimeCodeNumRange3" />의 종속성 속성입니다.
        /// </summary>
        public static readonly DependencyProperty TimeCodeNumRange3Property =
                DependencyProperty.Register( "TimeCodeNumRange3" , typeof( string ) , typeof( FTimeCode3Control ) ,
                                             new PropertyMetadata( "0-59" , OnTimeCodeNumRange3Callback ) );

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode
        ///     끝 2자리 속성 - Second ( 0 ~ 59초 표시 )
        ///     숫자 제한된 범위 값이 설정된다.
        /// </summary>
        public string TimeCodeNumRange3
        {
            get => (string) GetValue( TimeCodeNumRange3Property );
            set => SetValue( TimeCodeNumRange3Property , value );
        }

        #endregion

        #region 속성값 변경시 호출되는 메서드

        /// <summary>
        ///     숫자의 제한 범위가 변경될 때 호출된다.
        ///     TimeCodeTextBox에 설정한 숫자 범위로 변경한다.
        /// </summary>
        private void OnTimeCodeNumRange3Callback ( object newValue )
        {
            TimeCodeExtensions.SetNumRanage( timeCodeTextBox3 , newValue.ToString() );
        }

        /// <summary>
        ///     숫자의 제한 범위가 변경될 때 호출된다.
        ///     TimeCodeTextBox에 설정한 숫자 범위로 변경한다.
        /// </summary>
        private static void OnTimeCodeNumRange3Callback ( DependencyObject d , DependencyPropertyChangedEventArgs e )
        {
            ( (FTimeCode3Control) d ).OnTimeCodeNumRange3Callback( e.NewValue );
        }

        #endregion

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        #region B. 종속성 속성 ( TimeDate ( 연 - 월 - 일 ) )

        /// <summary>
        ///     <see cref="TimeDate" />의 종속성 속성입니다.
        /// </summary>
        public static readonly DependencyProperty TimeDateProperty = DependencyProperty.Register( "TimeDate" ,
        typeof( TimeDate ) , typeof( FTimeCode3Control ) , new PropertyMetadata( OnTimeDateCallback ) );

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode 날짜 에 대한 속성 = TimeDate => ( 연 - 월 - 일 )
        /// </summary>
        public TimeDate TimeDate
        {
            get => (TimeDate) GetValue( TimeDateProperty );
            set => SetValue( TimeDateProperty , value );
        }

        /// <summary>
        ///     TimeDate 속성값 변경시 호출되는 메서드
        ///     값 변경 후 Date가 변경된다.
        ///     ( 연 - 월 - 일 값 변경만 가능 / 시간은 이전 =>시 - 분 - 초 가 유지된다. )
        /// </summary>
        private void OnTimeDateCallback ( object newValue )
        {
            var timeDate = (TimeDate) newValue;

            // The date is merged only into an existing DateTime. Otherwise GetDateTime reads
            // TimeDate when all three fields become valid.
            if ( !DateTime.HasValue ) return;
            // Hour, minute and second carry over and milliseconds drop: 13:05:30.250 becomes
            // 13:05:30 on the new date.
            var newDateTime = new DateTime( timeDate.Year , timeDate.Month , timeDate.Day , DateTime.Value.Hour ,
                                            DateTime.Value.Minute , DateTime.Value.Second );

            // This re-enters OnDateTimeCallback, which writes the fields only when none of them is
            // valid.
            DateTime = newDateTime;
        }

        /// <summary>
        ///     TimeDate 속성값 변경시 호출되는 메서드
        ///     값 변경 후 Date가 변경된다.
        ///     ( 연 - 월 - 일 값 변경만 가능 / 시간은 이전 =>시 - 분 - 초 가 유지된다. )
        /// </summary>
        private static void OnTimeDateCallback ( DependencyObject d , DependencyPropertyChangedEventArgs e )
        {
            ( (FTimeCode3Control) d ).OnTimeDateCallback( e.NewValue );
        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        ///     <see cref="DateTime" />의 종속성 속성입니다.
        /// </summary>
        public static readonly DependencyProperty DateTimeProperty =
                DependencyProperty.Register( "DateTime" , typeof( DateTime? ) , typeof( FTimeCode3Control ) ,
                                             new PropertyMetadata( OnDateTimeCallback ) );

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode 에 대한 DateTime 속성값
        ///     ( 앞 2자리 , 중간 ,끝 자리 2자리 값 조합!! )
        /// </summary>
        public DateTime? DateTime
        {
            get => (DateTime?) GetValue( DateTimeProperty );
            set => SetValue( DateTimeProperty , value );
        }

        /// <summary>
        ///     DateTime 속성값 변경시 호출되는 메서드
        ///     값이 있고 모든 TextBox가 유효하지 않으면 시 - 분 - 초를 TextBox에 표시한다.
        ///     ( 앞 2자리 , 중간, 끝 자리 2자리 값 조합!! )
        /// </summary>
        private void OnDateTimeCallback ( object newValue )
        {
            var dateTime = (DateTime?) newValue;

            if ( dateTime == null ) return;
            // Fields are written only when none holds a valid value. This keeps a user's input
            // from being overwritten, and it stops the DateTime set in TextChanged from writing
            // back into the boxes.
            if ( timeCodeTextBox1.IsValid() || timeCodeTextBox2.IsValid() || timeCodeTextBox3.IsValid() ) return;
            // No format is given, so there is no padding: 7 gives "7", not "07". Zero is matched
            // as "0".
            var hour = dateTime.Value.Hour.ToString();
            var min = dateTime.Value.Minute.ToString();
            var sec = dateTime.Value.Second.ToString();

            // A zero part goes through Clear("0") instead of the Text setter.
            if ( hour == "0" )
                timeCodeTextBox1.Clear( "0" );
            else
                timeCodeTextBox1.Text = hour;

            if ( min == "0" )
                timeCodeTextBox2.Clear( "0" );
            else
                timeCodeTextBox2.Text = min;

            if ( sec == "0" )
                timeCodeTextBox3.Clear( "0" );
            else
                timeCodeTextBox3.Text = sec;
        }

        /// <summary>
        ///     DateTime 속성값 변경시 호출되는 메서드
        ///     값이 있고 모든 TextBox가 유효하지 않으면 시 - 분 - 초를 TextBox에 표시한다.
        ///     ( 앞 2자리 , 중간, 끝 자리 2자리 값 조합!! )
        /// </summary>
        private static void OnDateTimeCallback ( DependencyObject d , DependencyPropertyChangedEventArgs e )
        {
            ( (FTimeCode3Control) d ).OnDateTimeCallback( e.NewValue );
        }

        //--------------------------------------------------------------------------------------------------------------

        /// <summary>
        ///     <see cref="DateTimeStatus" />의 종속성 속성입니다.
        /// </summary>
        public static readonly DependencyProperty DateTimeStatusProperty = DependencyProperty.Register( "DateTimeStatus" ,
        typeof( DateTimeStatus ) , typeof( FTimeCode3Control ) ,
        new PropertyMetadata( DateTimeStatus.Null , OnDateTimeStatusCallback ) );

        /// <summary>
        ///     TimeCodeControl의 입력값 상태
        /// </summary>
        public DateTimeStatus DateTimeStatus
        {
            get => (DateTimeStatus) GetValue( DateTimeStatusProperty );
            set => SetValue( DateTimeStatusProperty , value );
        }

        /// <summary>
        /// Valid and Invalid leave the fields as typed. Null resets all three to "-", and any other
        /// enum value throws ArgumentOutOfRangeException.
        /// </summary>
        public void OnDateTimeStatusCallback ( object oldValue , object newValue )
        {
            switch ( (DateTimeStatus) newValue )
            {
                case DateTimeStatus.Valid:
                case DateTimeStatus.Invalid:
                    break;

                case DateTimeStatus.Null:
                    ClearWithoutLastValue( "-" );
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static void OnDateTimeStatusCallback ( DependencyObject d , DependencyPropertyChangedEventArgs e )
        {
            ( (FTimeCode3Control) d ).OnDateTimeStatusCallback( e.OldValue , e.NewValue );
        }

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        #region 생성자

        /// <summary>
        ///     FTimeCode3Control을 초기화, TimeCodeTextBox에 숫자 Range를 입력한다.
        /// </summary>
        public FTimeCode3Control()
        {
            InitializeComponent();
            // InitializeComponent must come first, because the named boxes are null before it
            // runs.
            TimeCodeExtensions.SetNumRanage( timeCodeTextBox1 , TimeCodeNumRange1 );
            TimeCodeExtensions.SetNumRanage( timeCodeTextBox2 , TimeCodeNumRange2 );
            TimeCodeExtensions.SetNumRanage( timeCodeTextBox3 , TimeCodeNumRange3 );
        }

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        #region 메서드 및 이벤트 핸들러

        /// <summary>
        ///     모든 TextBox.Text를 초기화한다.
        /// </summary>
        public void ClearWithoutLastValue( string clearValue = "0" )
        {
            // The default "0" is what Delete uses. A Null status clears with "-".
            timeCodeTextBox1.Clear( clearValue );
            timeCodeTextBox2.Clear( clearValue );
            timeCodeTextBox3.Clear( clearValue );
        }

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode
        ///     앞 2자리 + 끝 2자리 + 끝 숫자 2자리 ( 0~59 ) ====> DateTime 변환 가능 여부
        /// </summary>
        public bool IsValid() => timeCodeTextBox1.IsValid() && timeCodeTextBox2.IsValid() && timeCodeTextBox3.IsValid();

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode
        ///     TextBox 조합 숫자를 DateTime으로 변환
        /// </summary>
        private DateTime? GetDateTime()
        {
            // Parsing happens only after every box reports valid. The ranges from
            // TimeCodeNumRange1-3 must stay within 0-23 and 0-59, because the DateTime constructor
            // throws ArgumentOutOfRangeException outside them.
            if ( !IsValid() ) return null;
            int sec = int.Parse( timeCodeTextBox3.Text );
            int min = int.Parse( timeCodeTextBox2.Text );
            int hour = int.Parse( timeCodeTextBox1.Text );

            // The date part always comes from TimeDate. The time part comes from the three boxes.
            var ret = new DateTime( TimeDate.Year , TimeDate.Month , TimeDate.Day , hour , min , sec );

            return ret;
        }

        /// <summary>
        ///     TextCompositeStart 이벤트 발생 시 TextBox에 입력된 숫자(0~9)를 TextComposition으로 저장한다.
        /// </summary>
        private void TimeCodeTextBox_CursorEndToKeyRight ( object sender , TimeCodeCusorMoveEventArgs e )
        {
            // IsConfirm stays false only while focus moves between the boxes. It is true again
            // before the digit is forwarded.
            IsConfirm = false;

            // 오른쪽이동
            TimeCodeExtensions.SetRigthFocus( (TextBox) sender , Layout , false , out TextBox outTextBox );

            IsConfirm = true;

            if ( e.MoveType != TimeCodeMoveType.InputNumKey ) return;
            string compositionText = e.Tag.ToString();

            if ( outTextBox is TimeCodeTextBox )
                TextCompositionManager.StartComposition( new TextComposition( InputManager.Current , outTextBox ,
                                                                              compositionText ) );
        }

        /// <summary>
        ///     TextBox의 커서 위치가 가장 앞에 있을 때, 키보드 왼쪽 키를 이동하면 발생하는 이벤트 핸들러
        /// </summary>
        private void TimeCodeTextBox_CursorStartToKeyLeft ( object sender , TimeCodeCusorMoveEventArgs e )
        {
            // IsConfirm is held false here only for the focus move, as on the right-move path.
            IsConfirm = false;

            // 왼쪽이동
            TimeCodeExtensions.SetLeftFocus( (TextBox) sender , Layout , false , out TextBox outTextBox );

            IsConfirm = true;

            // Only Backspace is replayed on the left box. A plain Left arrow just moves focus.
            if ( e.MoveType != TimeCodeMoveType.BackKey ) return;
            if ( Keyboard.PrimaryDevice.ActiveSource == null ) return;
            var ev = new KeyEventArgs( Keyboard.PrimaryDevice , Keyboard.PrimaryDevice.ActiveSource , 0 ,
                                       Key.Back ) { RoutedEvent = PreviewKeyDownEvent };
            outTextBox.RaiseEvent( ev );
        }

        /// <summary>
        ///     TextBox에서 DELETE KEY Down 이벤트 호출 시 TextBox.Text를 null로 변경한다.
        /// </summary>
        private void TimeCodeTextBox_DeleteKeyToClear ( object sender , EventArgs e )
        {
            // Delete clears to "0" here, not "--". The resulting TextChanged therefore reports
            // Invalid rather than Null.
            ClearWithoutLastValue();
            timeCodeTextBox1.Focus();
            timeCodeTextBox1.SelectionStart = 0;
        }

        /// <summary>
        ///     TextBox.Text가 변경되었을 때 발생하는 이벤트
        /// </summary>
        private void TimeCodeTextBox_TextChanged ( object sender , TextChangedEventArgs e )
        {
            // OnTextChanged always fires. Status and DateTime are updated only after load, so text
            // set during initialisation changes neither.
            OnTextChanged();

            if ( !IsLoaded ) return;

            DateTime? dateTime = GetDateTime();

            if ( dateTime == null )
            {
                // Null requires all three boxes to read "--". Any mix of "--" and digits is
                // Invalid. DateTime keeps its last valid value in both cases.
                if ( timeCodeTextBox1.Text == "--" && timeCodeTextBox2.Text == "--" && timeCodeTextBox3.Text == "--" )
                    DateTimeStatus = DateTimeStatus.Null;
                else
                    DateTimeStatus = DateTimeStatus.Invalid;
            }
            else
            {
                // Setting DateTime before DateTimeStatus means a handler reacting to Valid already
                // sees the new value.
                DateTime = dateTime;
                DateTimeStatus = DateTimeStatus.Valid;
            }
        }

        #endregion
    }
}
