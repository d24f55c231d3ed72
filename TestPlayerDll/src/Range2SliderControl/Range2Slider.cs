using System;
using System.Drawing;
using System.Windows.Forms;

namespace Range2SliderControl
{
    /// <summary>
    /// A slider with a position thumb (Value) and two selection handles (SelectedMin, SelectedMax) between Min
    /// and Max. The owner forwards its mouse events to SelectionRangeSlider_MouseMove/MouseUp: a left press
    /// picks the element under the mouse (MovingMode) and the move drags it.
    /// </summary>
    public class Range2Slider : UserControl
    {
        public enum MovingModeType
        {
            MovingValue,
            MovingMin,
            MovingMax
        }

        private const int HandleHalfWidth = 4;

        private int _min = 0;
        private int _max = 100;
        private int _value = 0;
        private int _selectedMin = 0;
        private int _selectedMax = 100;
        private bool _enableSelectionSliders = true;
        private bool _dragging;
        private MovingModeType _movingMode = MovingModeType.MovingValue;
        private readonly ToolTip _toolTip = new ToolTip();

        public Range2Slider()
        {
            SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true );
        }

        public int Min
        {
            get { return _min; }
            set { _min = value; Invalidate(); }
        }

        public int Max
        {
            get { return _max; }
            set { _max = value; Invalidate(); }
        }

        public int Value
        {
            get { return _value; }
            set { _value = Clamp( value, _min, _max ); Invalidate(); }
        }

        public int SelectedMin
        {
            get { return _selectedMin; }
            set { _selectedMin = Clamp( value, _min, _max ); Invalidate(); }
        }

        public int SelectedMax
        {
            get { return _selectedMax; }
            set { _selectedMax = Clamp( value, _min, _max ); Invalidate(); }
        }

        public bool EnableSelectionSliders
        {
            get { return _enableSelectionSliders; }
            set { _enableSelectionSliders = value; Invalidate(); }
        }

        /// <summary> The element the last left press picked; it stays after the release. </summary>
        public MovingModeType MovingMode
        {
            get { return _movingMode; }
        }

        /// <summary> The element under the mouse: a selection handle when near one, else the position. </summary>
        public MovingModeType GetMovingType( object sender, MouseEventArgs e )
        {
            if (_enableSelectionSliders)
            {
                if (Math.Abs( e.X - ToPixel( _selectedMin ) ) <= HandleHalfWidth)
                    return MovingModeType.MovingMin;
                if (Math.Abs( e.X - ToPixel( _selectedMax ) ) <= HandleHalfWidth)
                    return MovingModeType.MovingMax;
            }
            return MovingModeType.MovingValue;
        }

        public void SetToolTips( string text, MovingModeType movingType )
        {
            if (String.IsNullOrEmpty( text ))
            {
                _toolTip.Hide( this );
                return;
            }
            int x = ToPixel( movingType == MovingModeType.MovingMin ? _selectedMin : movingType == MovingModeType.MovingMax ? _selectedMax : _value );
            _toolTip.Show( text, this, x, -20 );
        }

        public void SelectionRangeSlider_MouseMove( object sender, MouseEventArgs e )
        {
            if (!_dragging)
            {
                _movingMode = GetMovingType( sender, e );
                _dragging = e.Button == MouseButtons.Left;
            }
            int value = ToValue( e.X );
            switch (_movingMode)
            {
                case MovingModeType.MovingMin:
                    SelectedMin = Math.Min( value, _selectedMax );
                    break;
                case MovingModeType.MovingMax:
                    SelectedMax = Math.Max( value, _selectedMin );
                    break;
                default:
                    Value = value;
                    break;
            }
        }

        public void SelectionRangeSlider_MouseUp( object sender, MouseEventArgs e )
        {
            _dragging = false;
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            base.OnPaint( e );
            Graphics g = e.Graphics;
            int middle = Height / 2;
            g.FillRectangle( SystemBrushes.ControlDark, 0, middle - 1, Width, 3 );
            if (_enableSelectionSliders)
            {
                int left = ToPixel( _selectedMin ), right = ToPixel( _selectedMax );
                g.FillRectangle( Brushes.SteelBlue, left, middle - 2, Math.Max( 1, right - left ), 5 );
                g.FillRectangle( Brushes.DarkBlue, left - HandleHalfWidth, 0, 2 * HandleHalfWidth, Height / 2 );
                g.FillRectangle( Brushes.DarkBlue, right - HandleHalfWidth, 0, 2 * HandleHalfWidth, Height / 2 );
            }
            int x = ToPixel( _value );
            g.FillRectangle( Brushes.Black, x - 2, 0, 5, Height );
        }

        private int ToPixel( int value )
        {
            if (_max == _min)
                return 0;
            return (int)( (long)( value - _min ) * ( Width - 1 ) / ( _max - _min ) );
        }

        private int ToValue( int x )
        {
            if (Width <= 1)
                return _min;
            return Clamp( _min + (int)( (long)x * ( _max - _min ) / ( Width - 1 ) ), _min, _max );
        }

        private static int Clamp( int value, int min, int max )
        {
            return value < min ? min : value > max ? max : value;
        }
    }
}
