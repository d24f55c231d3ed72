/*
 * Turns a HorizontalPanelAlignment and an item size into a margin that reserves that size on the
 * matching edge: with itemSize 24, Top gives Thickness(0,24,0,0) and Bottom gives
 * Thickness(0,0,0,24); any other first value gives a zero margin.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TimelineGrid
{
	public sealed class PanelAlignmentMarginConverter : IMultiValueConverter
	{
		public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
		{
			// values[1] is cast before values[0] is checked, so it must be a boxed double in every
			// case.
			var itemSize = ( double )values[ 1 ];

			if ( values[ 0 ] is HorizontalPanelAlignment )
			{
				switch ( (HorizontalPanelAlignment)values[ 0 ] )
				{
					case HorizontalPanelAlignment.Top:
						return new Thickness( 0, itemSize, 0, 0 );
					case HorizontalPanelAlignment.Bottom:
						return new Thickness( 0, 0, 0, itemSize );
					default:
						throw new ArgumentOutOfRangeException( "panelAlignment" );
				}
			}

			return new Thickness( 0 );
		}

		public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
		{
			throw new NotImplementedException();
		}
	}
}
