/*
 * Four command outcomes; Unknown comes first, so it is the enum's default (zero) value.
 */
namespace Temper.Commands
{
    public enum CommandResultEnum { Unknown, OK, Cancel, Error }
}
