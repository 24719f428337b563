/*
 * Callback type taking the sender and a nullable bool, so handlers must accept null as well as
 * true and false.
 */
namespace Temper.Controller;

public delegate void BoolParamHandler(object sender, bool? value);
