using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Lib.Common.Time;
using Key = System.Windows.Input.Key;

namespace Lib.Controls
{
    /// <summary>
    /// FTimeCode2Control.xaml에 대한 상호 작용 논리
    /// </summary>
    [SuppressMessage( "ReSharper", "RedundantArgumentDefaultValue" )]
    public partial class FTimeCode2Control : TimeCodeControl
    {
        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode
        ///     앞 2자리에 대한 숫자 제한 범위 속성 ( 0 - 23 )
        /// </summary>
        private string _timeCodeNumRange1;

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode
        ///     끝 2자리에 대한 숫자 제한 범위 속성 ( 0 - 59 )
        /// </summary>
        private string _timeCodeNumRange2;

        //--------------------------------------------------------------------------------------------------------------

        public FTimeCode2Control()
        {
            InitializeComponent();
        }


        #region 프로퍼티 ( DateTime - 날짜 / 시간 Control )

        /// <summary>
        ///     TimeCodeControl의 기간을 설정한다. ( 앞 2자리, 끝 2자리 )
        /// </summary>
        public TimeCodeSpan TimeCodeSpan
        {
            set
            {
                // TotalHours is truncated to a whole number, not taken from Hours, so whole days
                // roll into the first field: a span of 1 day 2 h 30 min shows "26" and "30". "D2"
                // pads to at least two digits ("05"), but 100 hours stays "100".
                timeCodeTextBox1.Text = ( (int) value.TotalHours ).ToString( "D2", NumberFormatInfo.InvariantInfo );
                timeCodeTextBox2.Text = value.Minutes.ToString( "D2", NumberFormatInfo.InvariantInfo );
            }
        }

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode
        ///     앞 2자리에 대한 숫자 제한 범위 속성 ( 0 - 23 )
        /// </summary>
        public string TimeCodeNumRange1
        {
            get => _timeCodeNumRange1;
            set
            {
                _timeCodeNumRange1 = value;
                TimeCodeExtensions.SetNumRanage( timeCodeTextBox1, value );
            }
        }

        /// <summary>
        ///     TimeCode- TimeCode - TimeCode - TimeCode
        ///     끝 2자리에 대한 숫자 제한 범위 속성 ( 0 - 59 )
        /// </summary>
        public string TimeCodeNumRange2
        {
            get => _timeCodeNumRange2;
            set
            {
                _timeCodeNumRange2 = value;
                TimeCodeExtensions.SetNumRanage( timeCodeTextBox2, value );
            }
        }

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        #region 메서드

        /// <summary>
        ///     TimeCodeControl을 초기화한다.
        /// </summary>
        public void Clear()
        {
            timeCodeTextBox1.Clear( "-" );
            timeCodeTextBox2.Clear( "-" );
        }

        /// <summary>
        ///     TimeCode - TimeCode - TimeCode - TimeCode
        ///     앞 4자리 숫자 박스가 유효한 값인지 확인한다.
        /// </summary>
        public bool IsValid() => timeCodeTextBox1.IsValid() && timeCodeTextBox2.IsValid();

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        #region 이벤트

        /// <summary>
        ///     TextCompositeStart 이벤트 발생 시 호출되는 메서드
        ///     TextBox에 입력한 숫자(0~9)를 TextComposition으로 저장한다.
        /// </summary>
        private void TimeCodeTextBox_CursorEndToKeyRight ( object sender , TimeCodeCusorMoveEventArgs e )
        {
            // 오른쪽이동
            TimeCodeExtensions.SetRigthFocus( (TextBox) sender , Layout , false , out TextBox outTextBox );

            // Focus moves for every kind of move. Only a digit keystroke carries its character on
            // to the next box.
            if ( e.MoveType != TimeCodeMoveType.InputNumKey ) return;
            string compositionText = e.Tag.ToString();

            // The type test is false when no TimeCodeTextBox lies to the right, so the digit is
            // then dropped.
            if ( outTextBox is TimeCodeTextBox )
                TextCompositionManager.StartComposition( new TextComposition( InputManager.Current , outTextBox ,
                                                                              compositionText ) );
        }

        /// <summary>
        ///     TextBox의 커서 위치가 가장 앞에 있을 때, 키보드 왼쪽으로 이동하면 발생하는 이벤트 핸들러
        /// </summary>
        private void TimeCodeTextBox_CursorStartToKeyLeft ( object sender , TimeCodeCusorMoveEventArgs e )
        {
            // 왼쪽이동
            TimeCodeExtensions.SetLeftFocus( (TextBox) sender , Layout , false , out TextBox outTextBox );

            if ( e.MoveType != TimeCodeMoveType.BackKey ) return;
            // A KeyEventArgs needs a presentation source. Without an active one, the Backspace is
            // not replayed.
            if ( Keyboard.PrimaryDevice.ActiveSource == null ) return;
            // The Backspace is re-raised as PreviewKeyDown on the left box so that it deletes
            // there.
            var ev = new KeyEventArgs( Keyboard.PrimaryDevice , Keyboard.PrimaryDevice.ActiveSource , 0 , Key.Back )
                     {
                         RoutedEvent = PreviewKeyDownEvent
                     };
            outTextBox.RaiseEvent( ev );
        }

        /// <summary>
        ///     TextBox에서 DELETE KEY Down 이벤트 호출 시 TextBox.Text를 null로 변경한다.
        /// </summary>
        private void TimeCodeTextBox_DeleteKeyToClear ( object sender , EventArgs e )
        {
            // Delete empties both fields and puts the caret at the start of the first one.
            SetTextBoxNull();
            timeCodeTextBox1.Focus();
            timeCodeTextBox1.SelectionStart = 0;
        }

        /// <summary>
        ///     TextBox에서 ESC KEY Down 이벤트 호출 시 OnEsc를 호출한다.
        /// </summary>
        private void TimeCodeTextBox_Esc ( object sender , EventArgs e )
        {
            OnEsc();
        }

        #endregion

        //--------------------------------------------------------------------------------------------------------------

        #region 백그라운드 작업

        /// <summary>
        ///     모든 TextBox.Text를 null("--")로 변경한다.
        /// </summary>
        private void SetTextBoxNull()
        {
            timeCodeTextBox1.Text = "--";
            timeCodeTextBox2.Text = "--";
        }

        #endregion
    }
}
