/*
 * Names four options for how an empty line in CSV input is handled.
 */
namespace CsvFile
{
    public enum EmptyLineBehavior
    {
        NoColumns,
        EmptyColumn,
        Ignore,
        EndOfFile
    }
}
