<%@ Application Inherits="School_Management.MvcApplication" Language="C#" %>
