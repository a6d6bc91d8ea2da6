using BridaFen.MVP.Common;
using BridaFen.Robocon.App.Common;

namespace BridaFen.Robocon.Presentation.Common
{
    /// <summary>
    /// Holds a carousel (a list with a current element) and tells its listeners whenever the
    /// carousel or its current element changes.
    /// </summary>
    public abstract class CarouselModel<T> : MonoEventModel<CarouselModel<T>>
    {
        private Carousel<T> _carousel;

        public override bool IsEmpty
        {
            get
            {
                return _carousel == null;
            }
        }

        public Carousel<T> Carousel
        {
            get
            {
                return _carousel;
            }
        }

        /// <summary>
        /// Null empties the model; listeners are told either way.
        /// </summary>
        public void SetModel(Carousel<T> carousel)
        {
            _carousel = carousel;
            RaiseEvent(this);
        }

        /// <summary>
        /// Replaces the current element (after it was reloaded) and tells the listeners. Does
        /// nothing while the model is empty.
        /// </summary>
        public void ReplaceCurrent(T item)
        {
            if (_carousel == null)
            {
                return;
            }
            _carousel.ReplaceCurrent(item);
            RaiseEvent(this);
        }
    }
}
