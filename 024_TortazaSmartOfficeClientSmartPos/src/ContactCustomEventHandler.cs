/*
 * Declares a delegate type that takes one DateTime and returns nothing.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartPost {

	public delegate void DateTimeHandler(DateTime obj);
}
