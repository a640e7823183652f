/*
 * Settings holders for the shopping center's look, each class grouping the layout numbers and
 * colours of one area; every numeric setting starts with a default, while colour properties stay
 * at the RGBColor type's default until assigned.
 */
using EvtaNix.Utils;

namespace EvtaNix.ShoppingCenter
{
    public class TServiceStyle
    {
        public RGBColor Background { get; set; }
        public int Columns { get; set; } = 2;
        public int CellMargin { get; set; } = 10;

        public RGBColor CellBackground { get; set; }
        public RGBColor TextColor { get; set; }
    }

    public class TSecondaryButtonsStyle
    {
        public bool ShowAfterNews { get; set; }
        public int Height { get; set; } = 48;
    }

    public class TNewsStyle
    {
        /// <summary>
        /// Both operands are float literals, so the division gives about 1.778; written as
        /// integers, 16/9 would truncate to 1.
        /// </summary>
        public float ImageRatio { get; set; } = 16f/9f;
    }

    public class TPromoStyle
    {
        public float ImageRatio { get; set; } = 16f/9f;
    }

    public class TShopStyle
    {
        /// <summary>
        /// Shop grid defaults match TServiceStyle: two columns and a cell margin of 10.
        /// </summary>
        public int Columns { get; set; } = 2;
        public int CellMargin { get; set; } = 10;

        public RGBColor CellBackground { get; set; }
        public RGBColor ListBackground { get; set; }

        public RGBColor DetailsBackground { get; set; }
        public RGBColor DetailsTextColor { get; set; }
        public RGBColor DetailsImageContainerBackground { get; set; }
        public RGBColor DetailsButtonsContainerBackground { get; set; }
        public RGBColor DetailsInfoBarBackground { get; set; }
        /// <summary>
        /// Same 16f/9f default as the news and promo images, so the three match unless set
        /// separately.
        /// </summary>
        public float DetailsImageRatio { get; set; } = 16f/9f;
    }

    public class TWishListStyle
    {
        public RGBColor IconTint { get; set; }
    }
}
