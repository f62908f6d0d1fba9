// Namespace the data records name with `using ExtDB;`; nothing in it is used.
namespace ExtDB
{
}
